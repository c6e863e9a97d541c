/*
 * The entry point passes the command-line arguments to Taurus and runs it.
 */
namespace TauproCmd
{
    class Program
    {
        static void Main(string[] args)
        {
            var taurus = new Taurus(args);
            taurus.Run();
        }
    }
}
