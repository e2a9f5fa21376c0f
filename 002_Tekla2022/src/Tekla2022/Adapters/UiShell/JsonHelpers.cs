/*
 * Pairs a message source with a key and a target string, all filled in one step by Create.
 */
namespace Tekla2022.Adapters.UiShell
{
    public sealed class Binding
    {
        public CommandFactory.IMessage Source;
        public string Key;
        public string Target;

        public static Binding Create(CommandFactory.IMessage message, string key, string target)
        {
            // Arguments are stored as given without checks, so a null message, key or target
            // reaches the fields.
            Binding binding = new Binding();
            binding.Source = message;
            binding.Key = key;
            binding.Target = target;
            return binding;
        }
    }
}
