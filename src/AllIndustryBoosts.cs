/*
 * Entry point that, during prototype registration, loads the mod's JSON config once and passes it
 * to each boost in a fixed order: farms, trucks, excavators, trains, transports, ore sorters, then
 * office focus. Each boost checks its own enable flag and multiplier.
 */
using Mafi;
using Mafi.Core.Mods;

namespace AllIndustryBoosts {
    public sealed class AllIndustryBoosts : DataOnlyMod {
        private const string ModName = "All Industry Boosts";

        public AllIndustryBoosts(ModManifest manifest) : base(manifest) {
            Log.Info("All Industry Boosts: constructed");
        }

        public override void RegisterPrototypes(ProtoRegistrator registrator) {
            Log.Info("All Industry Boosts: registering prototypes");
            var config = ModConfig.Load(JsonConfig, Log.Warning);
            FarmsBoost.Apply(registrator, config, Log.Info, Log.Warning);
            TrucksBoost.Apply(registrator, config, Log.Info, Log.Warning);
            ExcavatorsBoost.Apply(registrator, config, Log.Info, Log.Warning);
            TrainsBoost.Apply(registrator, config, Log.Info, Log.Warning);
            // Only the transports boost takes an error logger, which it uses when its runtime
            // patch finds nothing to replace.
            TransportsBoost.Apply(registrator, config, Log.Info, Log.Warning, Log.Error);
            OreSortersBoost.Apply(registrator, config, Log.Info, Log.Warning);
            OfficeFocusBoost.Apply(config, Log.Info, Log.Warning);
        }

        public override void MigrateJsonConfig(VersionSlim savedVersion, Mafi.Collections.Dict<string, object> savedValues) { }
    }
}
