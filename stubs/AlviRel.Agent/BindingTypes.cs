// Stand-in for the AlviRel agent's Android SDK classes that the binding's interfaces (001) name but the binding lacks.
namespace AlviRel.Agent.Droid.Binding
{
    public class CrashReportSummary
    {
    }

    public class CollectorChannel
    {
    }
}
