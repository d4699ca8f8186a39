/*
 * Plain state with no extra behaviour, used when no custom type is given.
 */
namespace Hotfix
{
    public class State : AbstractState
    {
    }
}
