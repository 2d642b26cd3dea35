// Stand-in for the Owin package, which no registry here serves: the interface that Startup.cs names.
namespace Owin
{
    public interface IAppBuilder
    {
    }
}
