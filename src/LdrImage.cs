/*
 * Loads an Intel HEX file into a fixed 1310720-byte buffer that starts filled with 0xff. It tracks
 * the highest address written, the number of records read and whether loading succeeded.
 * ReadFromStream resets state through Initialise, then decodes one line at a time with ReadHex
 * until the end-of-file record.
 */
namespace vLocFormsCpp
{
    public class LdrImage
    {
        public byte[] MemoryImage;
        public int RecordCount;
        /// <summary>
        /// One past the highest byte written by a data record, e.g. 16 bytes at 0x100 give 0x110;
        /// any gaps below stay 0xff.
        /// </summary>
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

            for (int i = 0; i < MemoryImage.Length; ++i)
                MemoryImage[i] = 0xff;
        }

        /// <summary>
        /// Reads Intel HEX records ":LLAAAATT<data>CC" up to the end-of-file record (01). Data
        /// records (00) go to addr_base + AAAA; 02 and 04 set addr_base (segment << 4, linear
        /// << 16). A record whose bytes do not sum to 0, a malformed line, data past the image or a
        /// missing end-of-file record sets Error, and LdrOk is then false.
        /// </summary>
        unsafe public void ReadFromStream(System.IO.StreamReader reader)
        {
            Initialise();
            string Record;
            while (!EOF && !Error && (Record = reader.ReadLine()) != null)
            {
                int pos = 1;
                // The length byte LL must agree with the line: a line starting ":03" needs 11 + 6
                // = 17 characters.
                if (Record.Length < 11 || Record[0] != ':' || Record.Length != 11 + 2 * ReadHex(Record, &pos, 2))
                {
                    Error = true;
                    break;
                }
                uint sum = 0;
                for (pos = 1; pos < Record.Length; )
                    sum += ReadHex(Record, &pos, 2);
                pos = 3;
                // The data byte count is taken from the line length, which was just checked
                // against LL.
                int count = (Record.Length - 11) / 2;
                int address = addr_base + (int)ReadHex(Record, &pos, 4);
                uint type = ReadHex(Record, &pos, 2);
                Error = (sum & 0xff) != 0 || (type == 0 && address + count > MemoryImage.Length);
                if (Error)
                    break;
                // Records of other types, such as 03 or 05, are counted but otherwise ignored.
                ++RecordCount;
                if (type == 0)
                {
                    for (int i = 0; i < count; ++i)
                        MemoryImage[address + i] = (byte)ReadHex(Record, &pos, 2);
                    if (address + count > Length)
                        Length = address + count;
                }
                else if (type == 1)
                    EOF = true;
                else if (type == 2 || type == 4)
                    addr_base = (int)ReadHex(Record, &pos, 4) << (type == 2 ? 4 : 16);
            }
            Error = Error || !EOF;
            LdrOk = !Error;
        }

        /// <summary>
        /// Reads count hex digits starting at *pos and advances it. Lowercase is accepted through
        /// toupper, and any other character adds 0 to its nibble, so "1A" gives 26.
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
