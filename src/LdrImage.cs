namespace vLocFormsCpp
{
    /// <summary>
    /// Holds a firmware image in a buffer of 1310720 bytes that starts as 0xff, like erased flash.
    /// </summary>
    public class LdrImage
    {
        public byte[] MemoryImage;
        public int RecordCount;
        public int Length;
        public bool Error;
        public bool LdrOk;

        protected int addr_base;
        protected bool EOF;
        protected int bytes_to_compare = 4;

        public LdrImage()
        {
            MemoryImage = new byte[1310720];
            Initialise();
        }

        public void Initialise()
        {
            Error = false;
            LdrOk = false;
            EOF = false;
            Length = 0;
            RecordCount = 0;
            addr_base = 0;

            // Bytes that no record writes stay 0xff, which matches erased flash.
            for (int i = 0; i < MemoryImage.Length; ++i)
                MemoryImage[i] = 0xff;
        }

        public void ReadFromStream(System.IO.StreamReader reader)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Reads count hex digits from Record, starting at *pos, with the most significant digit
        /// first. *pos is advanced past them, so "1A" with count 2 gives 26.
        /// </summary>
        unsafe protected uint ReadHex(string Record, int* pos, int count)
        {
            uint Value = 0;

            while (count-- != 0)
            {
                Value <<= 4;
                sbyte ch = (sbyte)Module1.toupper(Record[(*pos)++]);
                if (Module1.isdigit(ch) != 0)
                    Value += (uint)ch - '0';
                else
                    if (Module1.isxdigit(ch) != 0)
                    Value += (uint)ch - 'A' + 10;
            }
            return Value;
        }
    }
}
