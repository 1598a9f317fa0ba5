namespace vLocFormsCpp
{
    /// <summary>
    /// A record of the A-frame log, read from and written as the bytes of AFrameData.
    /// </summary>
    public class AFrameRecord : DatalogRecord
    {
    }
}
