// Stands in for the game, which is not here: quantities, protos, the protos database and the mod
// base class that the mod calls, and no more.
using System.Collections.Generic;
using System.Linq;
using Mafi.Collections;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Newtonsoft.Json.Linq;

namespace Mafi.Core {
    public struct Quantity {
        public readonly int Value;

        public Quantity(int value) {
            Value = value;
        }

        public PartialQuantity AsPartial => new PartialQuantity(Value);

        public static Quantity operator *(Quantity quantity, int multiplier) => new Quantity(quantity.Value * multiplier);

        public static Quantity operator /(Quantity quantity, int divisor) => new Quantity(quantity.Value / divisor);

        public override string ToString() => Value.ToString();
    }

    /// <summary>
    /// A quantity that may hold a fraction, such as a throughput per tick.
    /// </summary>
    public struct PartialQuantity {
        public readonly double Value;

        public PartialQuantity(double value) {
            Value = value;
        }

        public static PartialQuantity operator /(PartialQuantity quantity, int divisor) => new PartialQuantity(quantity.Value / divisor);

        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public struct ProductQuantity {
        public readonly ProductProto Product;
        public readonly Quantity Quantity;

        public ProductQuantity(ProductProto product, Quantity quantity) {
            Product = product;
            Quantity = quantity;
        }
    }
}

namespace Mafi.Core.Prototypes {
    public abstract class Proto {
        public readonly string Id;

        protected Proto(string id) {
            Id = id;
        }
    }

    public sealed class ProtosDb {
        private readonly List<Proto> m_protos = new List<Proto>();

        public void Add(Proto proto) {
            m_protos.Add(proto);
        }

        public IEnumerable<T> All<T>() where T : Proto {
            return m_protos.OfType<T>();
        }
    }
}

namespace Mafi.Core.Products {
    public sealed class ProductProto : Proto {
        public ProductProto(string id) : base(id) { }
    }
}

namespace Mafi.Core.Mods {
    public sealed class ModManifest {
        /// <param name="configJson">The mod's settings, a flat JSON object; null when it has none.</param>
        public ModManifest(string configJson) {
            ConfigJson = configJson;
        }

        public string ConfigJson { get; }
    }

    /// <summary>
    /// The mod's settings. A key that is absent gives the default that the caller names.
    /// </summary>
    public sealed class ModJsonConfig {
        private readonly JObject m_values;

        public ModJsonConfig(string json) {
            m_values = string.IsNullOrWhiteSpace(json) ? new JObject() : JObject.Parse(json);
        }

        public bool GetBool(string key, bool defaultValue) {
            return m_values.TryGetValue(key, out var value) ? value.Value<bool>() : defaultValue;
        }

        public int GetInt(string key, int defaultValue) {
            return m_values.TryGetValue(key, out var value) ? value.Value<int>() : defaultValue;
        }
    }

    public sealed class ProtoRegistrator {
        public ProtoRegistrator(ProtosDb prototypesDb) {
            PrototypesDb = prototypesDb;
        }

        public ProtosDb PrototypesDb { get; }
    }

    /// <summary>
    /// A mod that only adds or changes protos. The game constructs it with its manifest, whose
    /// settings become JsonConfig, and then calls RegisterPrototypes.
    /// </summary>
    public abstract class DataOnlyMod {
        protected DataOnlyMod(ModManifest manifest) {
            JsonConfig = new ModJsonConfig(manifest.ConfigJson);
        }

        public ModJsonConfig JsonConfig { get; }

        public abstract void RegisterPrototypes(ProtoRegistrator registrator);

        public abstract void MigrateJsonConfig(VersionSlim savedVersion, Dict<string, object> savedValues);
    }
}
