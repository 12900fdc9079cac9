namespace Main.Tests
{
    public static class TraceLog
    {
        public static void Log(string s)
        {
            lock (typeof(TraceLog)) System.IO.File.AppendAllText("/tmp/m3/trace.log", System.DateTime.Now.ToString("HH:mm:ss.fff") + " [" + System.Threading.Thread.CurrentThread.ManagedThreadId + "] " + s + "\n");
        }
    }
}
