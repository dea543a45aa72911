/*
 * Reads the mod's JSON settings into one set of values: an enable flag and an integer multiplier
 * for each of the seven boosts. Load builds the instance by reading each key with its default, and
 * every multiplier passes through GetMultiplier, which enforces a lower bound. The properties have
 * private setters, so within this class only Load sets them.
 */
using System;
using Mafi.Core.Mods;

namespace AllIndustryBoosts {
    public sealed class ModConfig {
        /// <summary>
        /// Lower bound for every multiplier. A value of 1 is accepted and multiplies by one; 0 or
        /// below falls back to the default.
        /// </summary>
        private const int MinMultiplier = 1;

        /// <summary>
        /// These strings are the keys read from the JSON config, each paired with its default in
        /// Load.
        /// </summary>
        private const string EnableFarmsOutputBoostKey = "enable_farms_output_boost";
        private const string FarmsOutputMultiplierKey = "farms_output_multiplier";
        private const string EnableTrucksCapacityBoostKey = "enable_trucks_capacity_boost";
        private const string TrucksCapacityMultiplierKey = "trucks_capacity_multiplier";
        private const string EnableExcavatorsBucketBoostKey = "enable_excavators_bucket_boost";
        private const string ExcavatorsBucketMultiplierKey = "excavators_bucket_multiplier";
        private const string EnableTrainsCapacityBoostKey = "enable_trains_capacity_boost";
        private const string TrainsCapacityMultiplierKey = "trains_capacity_multiplier";
        private const string EnableTransportsThroughputBoostKey = "enable_transports_throughput_boost";
        private const string TransportsThroughputMultiplierKey = "transports_throughput_multiplier";
        private const string EnableOreSortersStorageBoostKey = "enable_ore_sorters_storage_boost";
        private const string OreSortersStorageMultiplierKey = "ore_sorters_storage_multiplier";
        private const string EnableOfficeFocusBoostKey = "enable_office_focus_boost";
        private const string OfficeFocusMultiplierKey = "office_focus_multiplier";

        /// <summary>
        /// Each flag is read by its boost's Apply before anything else, and its multiplier is used
        /// only when the flag is true.
        /// </summary>
        public bool EnableFarmsOutputBoost { get; private set; }
        public int FarmsOutputMultiplier { get; private set; }
        public bool EnableTrucksCapacityBoost { get; private set; }
        public int TrucksCapacityMultiplier { get; private set; }
        public bool EnableExcavatorsBucketBoost { get; private set; }
        public int ExcavatorsBucketMultiplier { get; private set; }
        public bool EnableTrainsCapacityBoost { get; private set; }
        public int TrainsCapacityMultiplier { get; private set; }
        public bool EnableTransportsThroughputBoost { get; private set; }
        public int TransportsThroughputMultiplier { get; private set; }
        public bool EnableOreSortersStorageBoost { get; private set; }
        public int OreSortersStorageMultiplier { get; private set; }
        public bool EnableOfficeFocusBoost { get; private set; }
        public int OfficeFocusMultiplier { get; private set; }

        public static ModConfig Load(ModJsonConfig config, Action<string> logWarning) {
            // Every enable flag defaults to true, so each boost is on unless its key says
            // otherwise. The multiplier defaults are 10 for farms, 3 for transports and 5 for the
            // rest.
            return new ModConfig {
                EnableFarmsOutputBoost = config.GetBool(EnableFarmsOutputBoostKey, defaultValue: true),
                FarmsOutputMultiplier = GetMultiplier(config, logWarning, FarmsOutputMultiplierKey, defaultValue: 10),
                EnableTrucksCapacityBoost = config.GetBool(EnableTrucksCapacityBoostKey, defaultValue: true),
                TrucksCapacityMultiplier = GetMultiplier(config, logWarning, TrucksCapacityMultiplierKey, defaultValue: 5),
                EnableExcavatorsBucketBoost = config.GetBool(EnableExcavatorsBucketBoostKey, defaultValue: true),
                ExcavatorsBucketMultiplier = GetMultiplier(config, logWarning, ExcavatorsBucketMultiplierKey, defaultValue: 5),
                EnableTrainsCapacityBoost = config.GetBool(EnableTrainsCapacityBoostKey, defaultValue: true),
                TrainsCapacityMultiplier = GetMultiplier(config, logWarning, TrainsCapacityMultiplierKey, defaultValue: 5),
                EnableTransportsThroughputBoost = config.GetBool(EnableTransportsThroughputBoostKey, defaultValue: true),
                TransportsThroughputMultiplier = GetMultiplier(config, logWarning, TransportsThroughputMultiplierKey, defaultValue: 3),
                EnableOreSortersStorageBoost = config.GetBool(EnableOreSortersStorageBoostKey, defaultValue: true),
                OreSortersStorageMultiplier = GetMultiplier(config, logWarning, OreSortersStorageMultiplierKey, defaultValue: 5),
                EnableOfficeFocusBoost = config.GetBool(EnableOfficeFocusBoostKey, defaultValue: true),
                OfficeFocusMultiplier = GetMultiplier(config, logWarning, OfficeFocusMultiplierKey, defaultValue: 5),
            };
        }

        /// <summary>
        /// Applies only a lower bound, with no upper one. Example: farms_output_multiplier set to 0
        /// logs a warning and 10 is used, while 50 is returned as is.
        /// </summary>
        private static int GetMultiplier(ModJsonConfig config, Action<string> logWarning, string key, int defaultValue) {
            var value = config.GetInt(key, defaultValue);
            // Only values below MinMultiplier are rejected here; the default itself is never
            // checked.
            if (value >= MinMultiplier) return value;

            logWarning($"All Industry Boosts: invalid {key}={value}, using default {defaultValue}");
            return defaultValue;
        }
    }
}
