// Stand-in for the PaperPlaneTools alert plug-in: the type that its platform adapter shows.
namespace PaperPlaneTools
{
    public class Alert { }
}
