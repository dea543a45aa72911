// Stands in for the game, which is not here: the logging, version and collection types that the
// mod calls, and no more.
using System;
using System.Collections.Generic;

namespace Mafi {
    public static class Log {
        public static void Info(string message) {
            Console.WriteLine(message);
        }

        public static void Warning(string message) {
            Console.WriteLine("Warning: " + message);
        }

        public static void Error(string message) {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// The version a save was made with. The mod only receives it.
    /// </summary>
    public struct VersionSlim { }
}

namespace Mafi.Collections {
    public sealed class Dict<TKey, TValue> : Dictionary<TKey, TValue> { }
}
