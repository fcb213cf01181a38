using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Runs the real scenes through the host's scene table with a fresh PlayerPrefs file and server folder.</summary>
	public class TestGame : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "tp-test-" + Guid.NewGuid().ToString("N"));
		public readonly StringWriter Output = new StringWriter();

		public TestGame()
		{
			Directory.CreateDirectory(Dir);
			PlayerPrefs.FilePath = Path.Combine(Dir, "prefs.json");
			EngineHost.Log = s => Output.WriteLine(s);
			Game.Out = Output;
		}

		/// <summary>Copies the plain server replies (once), then lets the test overwrite some of them.</summary>
		public TestGame Server(params (string file, string json)[] files)
		{
			string server = Path.Combine(Dir, "server");
			if (!Directory.Exists(server)) CopyDir(Path.Combine(AppContext.BaseDirectory, "server"), server);
			foreach (var f in files) File.WriteAllText(Path.Combine(server, f.file), f.json);
			GameServerFolder(server);
			return this;
		}

		static void CopyDir(string from, string to)
		{
			Directory.CreateDirectory(to);
			if (!Directory.Exists(from)) return;
			foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
			foreach (var d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
		}

		/// <summary>A reply file as shipped (stubs/server).</summary>
		public static string Shipped(string file) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", file));

		/// <summary>A shipped reply file with one piece of its text replaced.</summary>
		public static string Stub(string file, string from, string to) => Shipped(file).Replace(from, to);

		public static void GameServerFolder(string dir) { ServerStandIn.GameServer.DataFolder = dir; }

		public void Start() { Game.Start(); }

		public void Run(params string[] commands) { foreach (var c in commands) Game.Run(c); }

		public void Wait(float seconds) { EngineHost.RunSeconds(seconds); }

		public string Log => Output.ToString();

		/// <summary>Whether a text on screen ends with this one.</summary>
		public static bool Shows(string text) => Game.Texts().Any(s => s.EndsWith(": " + text));

		/// <summary>The texts on screen that the field names ("Script.Field").</summary>
		public static string[] Texts(string field) => Game.Texts().Where(s => s.StartsWith(field + ": ")).Select(s => s.Substring(field.Length + 2)).ToArray();

		public static string Text(string field) => Texts(field).FirstOrDefault();

		/// <summary>Whether the client sent something containing this (a WebRPC, an event, an RPC).</summary>
		public static bool Sent(string part) => ServerStandIn.GameServer.Received.Any(r => r.Contains(part));

		public void Dispose()
		{
			EngineHost.Reset();
			try { Directory.Delete(Dir, true); } catch { }
		}
	}
}
