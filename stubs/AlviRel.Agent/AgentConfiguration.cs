// Stand-in for the AlviRel APM agent (AlviRel.Agent): the agent's configuration. The agent itself is not rebuilt.
namespace AlviRel.Agent
{
    public class AgentConfiguration
    {
        private AgentConfiguration(string appKey)
        {
            AppKey = appKey;
        }

        public string AppKey { get; }

        public string CollectorURL { get; set; }

        public static AgentConfiguration Create(string appKey)
        {
            return new AgentConfiguration(appKey);
        }
    }
}
