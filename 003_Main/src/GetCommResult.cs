namespace Main
{
    /// <summary>Hands a transfer's result text to the screen that started it.</summary>
    public delegate void GetCommResult(string _msg);
}
