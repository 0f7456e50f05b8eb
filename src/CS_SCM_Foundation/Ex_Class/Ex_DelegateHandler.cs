namespace CS_CommonAPI
{
    /// <summary>
    /// 動態呼叫，如果為null則呼叫會拋出異常
    /// </summary>
    public delegate byte[] StrCommandHandler(string CommandData);
}
