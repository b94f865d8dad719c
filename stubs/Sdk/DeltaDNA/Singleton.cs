// Stands in for the DeltaDNA Unity SDK's Singleton<T>: the one shared instance of T.
namespace DeltaDNA
{
    public class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get { return _instance ?? (_instance = new T()); }
        }
    }
}
