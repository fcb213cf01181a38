/*
 * Keeps a list of player controllers and only accepts a list of exactly five. Any other count
 * throws during construction.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public class NewPlayerContainer
    {
        private List<PlayerController> Players;

        public NewPlayerContainer(List<PlayerController> Players)
        {
            this.Players = Players;
            // A null list also throws here, when Count is read.
            if (this.Players.Count != 5)
            {
                throw new Exception("Please input proper length array");
            }
        }
    }
}
