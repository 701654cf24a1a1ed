/*
 * Carries one console input string, which only the constructor sets.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class ConsoleInput
    {
        public ConsoleInput(string input)
        {
            Input = input;
        }

        public string Input { get; private set; }
    }
}
