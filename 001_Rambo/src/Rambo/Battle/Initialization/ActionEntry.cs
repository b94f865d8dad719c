/*
 * Serializable record of one action: its name, map position, argument and time.
 */
using System;

namespace Rambo.Battle.Initialization
{
    [Serializable]
    public class ActionEntry
    {
        public string name;
        public float posX;
        public float posY;
        public int arg;
        public int time;
    }
}
