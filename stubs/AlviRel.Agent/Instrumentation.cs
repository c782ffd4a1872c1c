// Stand-in for the AlviRel APM agent (AlviRel.Agent): starting the agent. Nothing is collected or sent.
namespace AlviRel.Agent
{
    public static class Instrumentation
    {
        public static AgentConfiguration Configuration { get; private set; }

        public static void InitWithConfiguration(AgentConfiguration configuration)
        {
            Configuration = configuration;
        }
    }
}
