namespace CommonExtensions
{
    public static class EX_String
    {
        /// <summary>
        /// 將版本號碼字串轉換為 int array
        /// </summary>
        /// <param name="VersionStr"></param>
        /// <returns></returns>
        public static int[] ToIntVer(this string VersionStr)
        {
            return new CS_CommonAPI.EX_Support().ToIntVer(VersionStr);
        }
    }
}
