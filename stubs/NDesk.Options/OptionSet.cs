// Stand-in for NDesk.Options, which no registry serves: the same library goes on as Mono.Options,
// so this OptionSet hands all its work on to it.
namespace NDesk.Options
{
    public class OptionSet : Mono.Options.OptionSet
    {
    }
}
