/*
 * Passes the command-line arguments unchanged to Run on DpV1Demo.Instance.
 */
using GlobalModule;
using FmbModule;

namespace DpV1Demo
{
    public class Program
    {
        // call of Run() method
        static void Main(string[] args)
        {
            DpV1Demo.Instance.Run(args);
        }
    }
}
