namespace vLocFormsCpp
{
    /// <summary>
    /// A record of the A-frame log, read from and written as the bytes of AFrameData.
    /// </summary>
    public class AFrameRecord : DatalogRecord
    {
        public override unsafe void Import(byte[] data, int offset)
        {
            fixed (byte* p = &data[offset])
                LogData = (*(AFrameData*)p).op_Implicit();
        }

        public override unsafe void Export(byte[] data, int offset)
        {
            fixed (byte* p = &data[offset])
                *(AFrameData*)p = new AFrameData(logData);
        }
    }
}
