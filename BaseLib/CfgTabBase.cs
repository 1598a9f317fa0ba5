namespace BaseLib
{
    /// <summary>
    /// A tab whose settings are packed into dataArray, the bytes that go to one memory area of the
    /// locator and into the configuration file.
    /// </summary>
    public abstract class CfgTabBase : TabBase
    {

        /// <summary>
        /// Fills dataArray with 0xFF, the value of erased flash.
        /// </summary>
        public void ClearData()
        {
            for (int i = 0; i < dataArray.Length; ++i)
                dataArray[i] = 0xFF;
        }

        public abstract void PackData();

        public abstract void UnpackData();

        /// <summary>
        /// Shows the settings of an erased memory area.
        /// </summary>
        public virtual void ClearPage()
        {
            ClearData();
            UnpackData();
        }
    }
}
