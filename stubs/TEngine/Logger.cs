// Stand-in for TEngine: only its Logger type is named by the game (in a using alias).
namespace TEngine
{
    public class Logger
    {
    }
}
