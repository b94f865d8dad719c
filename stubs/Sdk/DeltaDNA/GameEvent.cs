// Stands in for the DeltaDNA Unity SDK's GameEvent: a named event with its parameters.
namespace DeltaDNA
{
    public class GameEvent
    {
        public GameEvent(string name)
        {
            Name = name;
            Parameters = new Params();
        }

        public string Name { get; private set; }

        public Params Parameters { get; private set; }

        public GameEvent AddParam(string key, object value)
        {
            Parameters.AddParam(key, value);
            return this;
        }
    }
}
