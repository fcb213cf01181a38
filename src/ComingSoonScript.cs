/// <summary>
/// The lobby's coming-soon popup; the same as ComingSoonScriptGlobal.
/// </summary>
public class ComingSoonScript : ComingSoonScriptGlobal
{
}
