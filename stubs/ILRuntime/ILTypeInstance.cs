// Stand-in for ILRuntime's ILTypeInstance (the interpreter's instance of a script type); here the hotfix runs as
// ordinary .NET code, so only the type is needed (Linker.cs names it as a generic argument).
namespace ILRuntime.Runtime.Intepreter
{
    public class ILTypeInstance
    {
    }
}
