/*
 * Holds a clan logo as four byte indices, a front index and its colour index and a back index and
 * its colour index, and packs them into one int for requests. The front index takes the top byte
 * and the back colour the lowest, so 1, 2, 3, 4 pack to 0x01020304, which is 16909060.
 */
namespace Rambo.Clans
{
    public struct ClanLogo
    {
        private readonly byte _frontIndex;
        private readonly byte _frontColorIndex;
        private readonly byte _backIndex;
        private readonly byte _backColorIndex;

        public ClanLogo(int logo)
        {         
            // Each byte is shifted down and masked with 0xFF, so a negative packed value still
            // unpacks correctly once the sign bits are masked off.
            _frontIndex       = (byte)((logo >> 24 & 0xFF));
            _frontColorIndex  = (byte)((logo >> 16 & 0xFF));
            _backIndex        = (byte)((logo >> 8 & 0xFF));
            _backColorIndex   = (byte)((logo & 0xFF));
        }

        public ClanLogo(byte front, byte frontColor, byte back, byte backColor)
        {
            _frontIndex = front;
            _frontColorIndex = frontColor;
            _backIndex = back;
            _backColorIndex = backColor;
        }

        public byte FrontIndex { get { return _frontIndex; } }
        public byte FrontColorIndex { get { return _frontColorIndex; } }
        public byte BackIndex { get { return _backIndex; } }
        public byte BackColorIndex { get { return _backColorIndex; } }
        
        public int ToInt()
        {
            // A front index of 128 or more sets the sign bit, so ToInt and ConvertForRequest give
            // a negative number; the int constructor restores the same four bytes from it.
            return (int)(FrontIndex << 24 | FrontColorIndex << 16 | BackIndex << 8 | BackColorIndex);
        }

        public string ConvertForRequest()
        {
            return ToInt().ToString();
        }
        public override string ToString()
        {
            return string.Format("Front: {0}, FColor: {1}, Back: {2}, BColor: {3}", FrontIndex, FrontColorIndex, BackIndex, BackColorIndex);
        }

        public override bool Equals(object obj)
        {
            return this == (ClanLogo)obj;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static bool operator ==(ClanLogo logo1, ClanLogo logo2)
        {
            return logo1.FrontIndex == logo2.FrontIndex && logo1.FrontColorIndex == logo2.FrontColorIndex &&
                logo1.BackIndex == logo2.BackIndex && logo1.BackColorIndex == logo2.BackColorIndex;
        }

        public static bool operator !=(ClanLogo logo1, ClanLogo logo2)
        {
            return !(logo1 == logo2);
        }
    }
}
