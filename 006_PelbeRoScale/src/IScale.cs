namespace PelbeRo.Scale
{
    /// <summary>
    ///     Scale Delegate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="s"></param>
    public delegate void ScaleValueReceivedEventHandler(object sender, string s);

    /// <summary>
    ///     Scale Types
    /// </summary>
    public enum ScaleType
    {
        /// <summary>
        /// Values start at 1, so a default ScaleType of 0 names no member and is handled by the
        /// default case in the factory.
        /// </summary>
        Ruddweigh_300 = 1,
        Ruddweigh_700 = 2,
        TRU_Test_XR3000 = 3,
        Scale_3 = 4,
        ScaleRight_Negata = 5,
        AMI_BP1 = 6,
        AMI_BP_1 = 6,
        ADAM_AE202 = 7,
    }

    /// <summary>
    ///     Scale Interface
    /// </summary>
    public interface IScale
    {
        /// <summary>
        ///     ScaleValueReceived Event
        /// </summary>
        event ScaleValueReceivedEventHandler ScaleValueReceived;

        /// <summary>
        ///     Close Serial Port
        /// </summary>
        void ClosePort();
    }
}
