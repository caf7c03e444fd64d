/*
 * Passes the command-line arguments to the shared DPDemo instance, which runs the whole demo.
 */
namespace DpDemo
{
  public class Program
  {
    static void Main(string[] args)
    {
      // Returns once the demo's threads have stopped and shutdown is done, or after a setup
      // failure.
      DPDemo.Instance.Run(args);
    }
  }
}
