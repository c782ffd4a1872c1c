// Stand-in for the AlviRel APM agent (AlviRel.Agent): the agent's log, written to the debug output.
namespace AlviRel.Agent
{
    public static class AlviRelAgent
    {
        public static class Logging
        {
            public static void Log(string message)
            {
                System.Diagnostics.Debug.WriteLine(message);
            }
        }
    }
}
