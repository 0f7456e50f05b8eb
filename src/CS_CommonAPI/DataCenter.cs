namespace CS_CommonAPI
{
    /// <summary>
    /// 共用資料
    /// </summary>
    public static class DataCenter
    {
        /// <summary>
        /// 目前平台資訊
        /// </summary>
        public static Struct_PlatformInfo PlatformInfo = new Struct_PlatformInfo();

        /// <summary>
        /// 加解密金鑰 (C_Encrypt)
        /// </summary>
        public static string CryptoKey = "PELRAVEL Center";

        /// <summary>
        /// 主程式是否執行中，結束時設為false
        /// </summary>
        public static bool IsRunning = true;

        /// <summary>
        /// Terminal Server 接收緩衝大小
        /// </summary>
        public static int BufferSize = 4096;
    }
}
