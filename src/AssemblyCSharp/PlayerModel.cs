/*
 * Defines a serializable player record with id, chips, hammers and global position. It also
 * defines a fixed five-slot structure that stores these records by index.
 */
using System;

namespace AssemblyCSharp
{
    [Serializable]
    public class PlayerModel
    {
        public PlayerModel()
        {

        }
        public int ID;
        public int Chips;
        public int Hammers;
        public int GlobalPosition;
    }
    [Serializable]
    public class PlayerStructure
    {
        /// <summary>
        /// Slots start out null, so Get returns null for a slot that is empty or has been removed.
        /// </summary>
        private PlayerModel[] Players = new PlayerModel[5];
        public PlayerStructure()
        {

        }
        public void Add(int index, PlayerModel PlayerModel)
        {
            // Only Add checks the 0 to 4 range itself. Remove and Get rely on the array's own
            // bounds check, which throws IndexOutOfRangeException.
            if(index > 4 || index < 0)
            {
                throw new Exception();
            }
            Players[index] = PlayerModel;
        }
        public void Remove(int index)
        {
            Players[index] = null;
        }
        public PlayerModel Get(int index)
        {
            return Players[index];
        }
    }
}
