/*
 * Scales game prototypes and static values by configured integer multipliers, with one static
 * class per boost. Most Apply methods follow the same path: return early if the flag is off, log
 * the multiplier, and skip with a warning if a reflected target field is missing. Otherwise they
 * enumerate a lazy per-proto iterator that writes the new values and yields one log line per
 * proto. Target fields are looked up once per class at type initialization and written through
 * FieldInfo.SetValue. TransportsBoost also installs a Harmony transpiler once per process so the
 * IoPort per-tick transfer cap scales too, and OfficeFocusBoost changes a static field instead of
 * protos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using Mafi;
using Mafi.Core;
using Mafi.Core.Buildings.Farms;
using Mafi.Core.Buildings.Offices;
using Mafi.Core.Buildings.OreSorting;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Prototypes;
using Mafi.Core.Trains;
using Mafi.Core.Vehicles.Excavators;
using Mafi.Core.Vehicles.Trucks;

namespace AllIndustryBoosts {
    internal static class FarmsBoost {
        private const string BlockName = "Farms output";
        /// <summary>
        /// Looked up once. It is null when CropProto has no public instance field of this name, for
        /// example if the member is a property, and Apply then skips the boost instead of throwing.
        /// </summary>
        private static readonly FieldInfo ProductProducedField = typeof(CropProto)
            .GetField(nameof(CropProto.ProductProduced), BindingFlags.Public | BindingFlags.Instance);

        public static void Apply(ProtoRegistrator registrator, ModConfig config, Action<string> logInfo, Action<string> logWarning) {
            // The enable flag is checked first, so a disabled boost neither inspects its fields
            // nor warns about missing ones.
            if (!config.EnableFarmsOutputBoost) {
                logInfo("All Industry Boosts: Farms output disabled");
                return;
            }

            logInfo($"All Industry Boosts: {BlockName} enabled, multiplier x{config.FarmsOutputMultiplier}");

            if (ProductProducedField == null) {
                logWarning("All Industry Boosts: CropProto.ProductProduced field not found; farms output boost skipped.");
                return;
            }

            // ToList forces the lazy iterator to run. The protos change only while it is
            // enumerated, so without this call every crop would stay as it was.
            var updated = BoostAllCropOutputs(registrator, config.FarmsOutputMultiplier).ToList();
            logInfo($"All Industry Boosts: boosted {updated.Count} crop protos by x{config.FarmsOutputMultiplier}");
            if (updated.Count > 0) {
                logInfo("All Industry Boosts: " + string.Join(", ", updated));
            }
        }

        /// <summary>
        /// Yields one log entry per crop, built after the write, so it shows both the old and the
        /// new quantity. Example: a crop producing 4 of its product with multiplier 10 now produces
        /// 40 of the same product.
        /// </summary>
        private static IEnumerable<string> BoostAllCropOutputs(ProtoRegistrator registrator, int multiplier) {
            foreach (var crop in registrator.PrototypesDb.All<CropProto>()) {
                var currentProduct = crop.ProductProduced;
                // The product is kept and only the quantity is multiplied, packed into a new
                // ProductQuantity and written back through reflection.
                ProductProducedField.SetValue(crop, new ProductQuantity(
                    currentProduct.Product,
                    currentProduct.Quantity * multiplier));
                yield return $"{crop.Id} => {currentProduct.Quantity} -> {crop.ProductProduced.Quantity}";
            }
        }
    }

    internal static class TrucksBoost {
        private const string BlockName = "Trucks capacity";
        private static readonly FieldInfo CapacityBaseField = typeof(TruckProto)
            .GetField(nameof(TruckProto.CapacityBase), BindingFlags.Public | BindingFlags.Instance);

        public static void Apply(ProtoRegistrator registrator, ModConfig config, Action<string> logInfo, Action<string> logWarning) {
            if (!config.EnableTrucksCapacityBoost) {
                logInfo("All Industry Boosts: Trucks capacity disabled");
                return;
            }

            logInfo($"All Industry Boosts: {BlockName} enabled, multiplier x{config.TrucksCapacityMultiplier}");

            if (CapacityBaseField == null) {
                logWarning("All Industry Boosts: TruckProto.CapacityBase field not found; trucks capacity boost skipped.");
                return;
            }

            // Materialising the iterator is what applies the change; the logged count is the
            // number of truck protos found.
            var updated = BoostAllTruckCapacities(registrator, config.TrucksCapacityMultiplier).ToList();
            logInfo($"All Industry Boosts: boosted {updated.Count} truck protos by x{config.TrucksCapacityMultiplier}");
            if (updated.Count > 0) {
                logInfo("All Industry Boosts: " + string.Join(", ", updated));
            }
        }

        /// <summary>
        /// Works like BoostAllCropOutputs. CapacityBase is multiplied in place, so 20 with
        /// multiplier 5 becomes 100, and each truck proto reports its old and new value.
        /// </summary>
        private static IEnumerable<string> BoostAllTruckCapacities(ProtoRegistrator registrator, int multiplier) {
            foreach (var truck in registrator.PrototypesDb.All<TruckProto>()) {
                var currentCapacity = truck.CapacityBase;
                CapacityBaseField.SetValue(truck, currentCapacity * multiplier);
                yield return $"{truck.Id} => {currentCapacity} -> {truck.CapacityBase}";
            }
        }
    }

    internal static class ExcavatorsBoost {
        private const string BlockName = "Excavators bucket capacity";
        private static readonly FieldInfo CapacityField = typeof(ExcavatorProto)
            .GetField(nameof(ExcavatorProto.Capacity), BindingFlags.Public | BindingFlags.Instance);

        public static void Apply(ProtoRegistrator registrator, ModConfig config, Action<string> logInfo, Action<string> logWarning) {
            if (!config.EnableExcavatorsBucketBoost) {
                logInfo("All Industry Boosts: Excavators bucket capacity disabled");
                return;
            }

            logInfo($"All Industry Boosts: {BlockName} enabled, multiplier x{config.ExcavatorsBucketMultiplier}");

            if (CapacityField == null) {
                logWarning("All Industry Boosts: ExcavatorProto.Capacity field not found; excavators bucket boost skipped.");
                return;
            }

            var updated = BoostAllExcavatorCapacities(registrator, config.ExcavatorsBucketMultiplier).ToList();
            logInfo($"All Industry Boosts: boosted {updated.Count} excavator protos by x{config.ExcavatorsBucketMultiplier}");
            if (updated.Count > 0) {
                logInfo("All Industry Boosts: " + string.Join(", ", updated));
            }
        }

        /// <summary>
        /// Reads the current Capacity, writes Capacity times the multiplier and yields one
        /// old-to-new entry. An empty prototype set yields nothing, and Apply then logs a count of
        /// zero.
        /// </summary>
        private static IEnumerable<string> BoostAllExcavatorCapacities(ProtoRegistrator registrator, int multiplier) {
            foreach (var excavator in registrator.PrototypesDb.All<ExcavatorProto>()) {
                var currentCapacity = excavator.Capacity;
                CapacityField.SetValue(excavator, currentCapacity * multiplier);
                yield return $"{excavator.Id} => {currentCapacity} -> {excavator.Capacity}";
            }
        }
    }

    internal static class TrainsBoost {
        private const string BlockName = "Trains capacity";
        /// <summary>
        /// Three fields are scaled together: the private base capacity and the stored values of the
        /// Capacity and SubCarCapacity properties, found by their non-public names. If any of them
        /// is missing, Apply skips the whole boost, so no wagon gets only some of them changed.
        /// </summary>
        private static readonly FieldInfo BaseCapacityField = typeof(CargoWagonProto)
            .GetField("m_baseCapacity", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo CapacityField = typeof(CargoWagonProto)
            .GetField("<Capacity>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly FieldInfo SubCarCapacityField = typeof(CargoWagonProto)
            .GetField("<SubCarCapacity>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance);

        public static void Apply(ProtoRegistrator registrator, ModConfig config, Action<string> logInfo, Action<string> logWarning) {
            if (!config.EnableTrainsCapacityBoost) {
                logInfo("All Industry Boosts: Trains capacity disabled");
                return;
            }

            logInfo($"All Industry Boosts: {BlockName} enabled, multiplier x{config.TrainsCapacityMultiplier}");

            if (BaseCapacityField == null || CapacityField == null || SubCarCapacityField == null) {
                logWarning("All Industry Boosts: one or more CargoWagonProto capacity fields were not found; trains capacity boost skipped.");
                return;
            }

            var updated = BoostAllCargoWagonCapacities(registrator, config.TrainsCapacityMultiplier).ToList();
            logInfo($"All Industry Boosts: boosted {updated.Count} cargo wagon protos by x{config.TrainsCapacityMultiplier}");
            if (updated.Count > 0) {
                // Joined with semicolons because each entry already holds a comma between its two
                // capacity changes.
                logInfo("All Industry Boosts: " + string.Join("; ", updated));
            }
        }

        /// <summary>
        /// SubCarCapacity is recomputed from the new total rather than multiplied on its own, so it
        /// is set to Capacity split over SubCarCount. Example: Capacity 60 with multiplier 5 and 2
        /// sub cars gives Capacity 300 and SubCarCapacity 150.
        /// </summary>
        private static IEnumerable<string> BoostAllCargoWagonCapacities(ProtoRegistrator registrator, int multiplier) {
            foreach (var wagon in registrator.PrototypesDb.All<CargoWagonProto>()) {
                var oldCapacity = wagon.Capacity;
                var oldSubCarCapacity = wagon.SubCarCapacity;
                // The base capacity is read through reflection, the same way it is written.
                var oldBaseCapacity = (Quantity)BaseCapacityField.GetValue(wagon);
                var newCapacity = oldCapacity * multiplier;

                BaseCapacityField.SetValue(wagon, oldBaseCapacity * multiplier);
                CapacityField.SetValue(wagon, newCapacity);
                SubCarCapacityField.SetValue(wagon, newCapacity / wagon.SubCarCount);

                yield return $"{wagon.Id} => Capacity {oldCapacity} -> {wagon.Capacity}, SubCarCapacity {oldSubCarCapacity} -> {wagon.SubCarCapacity}";
            }
        }
    }

    internal static class TransportsBoost {
        private const string BlockName = "Transports throughput";
        /// <summary>
        /// Starting value of s_runtimeMultiplier. EnsureRuntimePatches overwrites it with the
        /// configured multiplier before patching.
        /// </summary>
        private const int DefaultTransportThroughputMultiplier = 3;

        /// <summary>
        /// The static per-tick cap of IoPort; the transpiler looks for loads of exactly this field.
        /// </summary>
        private static readonly FieldInfo MaxTransferPerTickField = typeof(IoPort)
            .GetField(nameof(IoPort.MAX_TRANSFER_PER_TICK), BindingFlags.Public | BindingFlags.Static);
        private static readonly FieldInfo ThroughputPerTickField = typeof(TransportProto)
            .GetField(nameof(TransportProto.ThroughputPerTick), BindingFlags.Public | BindingFlags.Instance);
        private static readonly FieldInfo ThroughputPer60Field = typeof(TransportProto)
            .GetField(nameof(TransportProto.ThroughputPer60), BindingFlags.Public | BindingFlags.Instance);
        private static readonly FieldInfo ProductSpacingWaypointsField = typeof(TransportProto)
            .GetField(nameof(TransportProto.ProductSpacingWaypoints), BindingFlags.Public | BindingFlags.Instance);
        /// <summary>
        /// The SendAsMuchAs overload that takes one ProductQuantity. AccessTools returns null when
        /// no such overload exists, and EnsureRuntimePatches checks for that before patching.
        /// </summary>
        private static readonly MethodInfo IoPortSendAsMuchAsTargetMethod = AccessTools.Method(
            typeof(IoPortData),
            nameof(IoPortData.SendAsMuchAs),
            new[] { typeof(ProductQuantity) });
        private static readonly MethodInfo IoPortSendAsMuchAsTranspilerMethod = typeof(TransportsBoost)
            .GetMethod(nameof(IoPortDataSendAsMuchAsTranspiler), BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly MethodInfo GetPatchedMaxTransferPerTickMethod = typeof(TransportsBoost)
            .GetMethod(nameof(GetPatchedMaxTransferPerTick), BindingFlags.Static | BindingFlags.NonPublic);
        /// <summary>
        /// Captured at type initialization, before the patch exists, so the patched cap is always
        /// computed from this unpatched value and never from its own output.
        /// </summary>
        private static readonly Quantity VanillaIoPortMaxTransferPerTick = IoPort.MAX_TRANSFER_PER_TICK;

        /// <summary>
        /// Harmony patches stay in place for the rest of the process, so this flag makes a later
        /// Apply in the same process skip patching.
        /// </summary>
        private static bool s_runtimePatchesApplied;
        /// <summary>
        /// Read on every call of the patched method, so a new value takes effect without
        /// re-patching.
        /// </summary>
        private static int s_runtimeMultiplier = DefaultTransportThroughputMultiplier;
        /// <summary>
        /// Counted by the transpiler while Harmony runs it inside Patch. Zero after patching means
        /// no load of the cap field was found, and the cap stays unchanged.
        /// </summary>
        private static int s_sendAsMuchAsReplacementCount;
        /// <summary>
        /// Stored statically because the iterator and the patch code have no logger parameter; they
        /// start as no-ops.
        /// </summary>
        private static Action<string> s_logWarning = _ => { };
        private static Action<string> s_logError = _ => { };

        public static void Apply(ProtoRegistrator registrator, ModConfig config, Action<string> logInfo, Action<string> logWarning, Action<string> logError) {
            if (!config.EnableTransportsThroughputBoost) {
                logInfo("All Industry Boosts: Transports throughput disabled");
                return;
            }

            logInfo($"All Industry Boosts: {BlockName} enabled, multiplier x{config.TransportsThroughputMultiplier}");
            // The loggers are stored before EnsureRuntimePatches and the proto iterator run, since
            // both report through them.
            s_logWarning = logWarning;
            s_logError = logError;
            // The runtime patch is set up before any proto value changes. A missing patch member
            // only skips the patch; the proto boost still runs.
            EnsureRuntimePatches(config.TransportsThroughputMultiplier, logInfo, logWarning);

            var updated = BoostAllTransportThroughputs(registrator, config.TransportsThroughputMultiplier).ToList();
            logInfo($"All Industry Boosts: updated {updated.Count} transport protos");
            if (updated.Count > 0) {
                logInfo("All Industry Boosts: " + string.Join(", ", updated));
            }
        }

        private static void EnsureRuntimePatches(int multiplier, Action<string> logInfo, Action<string> logWarning) {
            // Set before the member check, so the multiplier is stored even when patching is
            // skipped or was already done earlier.
            s_runtimeMultiplier = multiplier;

            if (MaxTransferPerTickField == null || IoPortSendAsMuchAsTargetMethod == null ||
                IoPortSendAsMuchAsTranspilerMethod == null || GetPatchedMaxTransferPerTickMethod == null) {
                logWarning("All Industry Boosts: required transport runtime patch members were not found; IoPort runtime patch skipped.");
                return;
            }

            if (!s_runtimePatchesApplied) {
                logInfo("All Industry Boosts: applying transport runtime patch");
                s_sendAsMuchAsReplacementCount = 0;
                // Patch runs the transpiler right away, which fills s_sendAsMuchAsReplacementCount
                // before the next lines read it.
                new Harmony("AllIndustryBoosts.transports").Patch(
                    original: IoPortSendAsMuchAsTargetMethod,
                    transpiler: new HarmonyMethod(IoPortSendAsMuchAsTranspilerMethod));
                logInfo("All Industry Boosts: patched IoPortData.SendAsMuchAs");
                logInfo($"All Industry Boosts: IoPortData.SendAsMuchAs replacements: {s_sendAsMuchAsReplacementCount}");
                // With no replacement, SendAsMuchAs still reads the unpatched cap and only the
                // per-proto spacing boost applies. This is logged as an error and not retried,
                // since the flag is set next.
                if (s_sendAsMuchAsReplacementCount < 1) {
                    s_logError($"All Industry Boosts: IoPortData.SendAsMuchAs transpiler expected at least 1 replacement but got {s_sendAsMuchAsReplacementCount}");
                }
                s_runtimePatchesApplied = true;
            }

            logInfo($"All Industry Boosts: IoPort.MAX_TRANSFER_PER_TICK {VanillaIoPortMaxTransferPerTick} -> {GetPatchedMaxTransferPerTick()}");
        }

        /// <summary>
        /// Called from the patched SendAsMuchAs in place of the field load. Example: with
        /// multiplier 3 the method sees three times the unpatched cap.
        /// </summary>
        private static Quantity GetPatchedMaxTransferPerTick() {
            return VanillaIoPortMaxTransferPerTick * s_runtimeMultiplier;
        }

        /// <summary>
        /// Raises throughput by shrinking ProductSpacingWaypoints rather than raising the quantity
        /// per product. The stored throughput values are recomputed from the new spacing, while
        /// MaxQuantityPerTransportedProduct stays the same.
        /// </summary>
        private static IEnumerable<string> BoostAllTransportThroughputs(ProtoRegistrator registrator, int multiplier) {
            foreach (var transport in registrator.PrototypesDb.All<TransportProto>()) {
                var oldThroughput = transport.ThroughputPer60;
                var oldMaxPerTransportedProduct = transport.MaxQuantityPerTransportedProduct;

                if (!TryBoostProductSpacingWaypoints(transport, multiplier, out var oldSpacing, out var newSpacing)) {
                    yield return $"{transport.Id} => unchanged, ProductSpacingWaypoints unavailable";
                    continue;
                }

                // Throughput is the quantity per product divided by the spacing. Example: 1 per
                // product at a new spacing of 2 gives 0.5 per tick and a ThroughputPer60 of 30.
                var newThroughputPerTick = oldMaxPerTransportedProduct.AsPartial / newSpacing;
                var newThroughputPer60 = oldMaxPerTransportedProduct * 60 / newSpacing;
                // Reached after the spacing is already written. So when these fields are missing,
                // the transport keeps the new spacing and only the stored throughput values keep
                // their old numbers.
                if (ThroughputPerTickField == null || ThroughputPer60Field == null) {
                    s_logWarning("All Industry Boosts: transport throughput fields not found; display throughput update skipped.");
                    yield return $"{transport.Id} => ProductSpacingWaypoints {oldSpacing} -> {newSpacing}, display fields unavailable";
                    continue;
                }

                ThroughputPerTickField.SetValue(transport, newThroughputPerTick);
                ThroughputPer60Field.SetValue(transport, newThroughputPer60);
                yield return $"{transport.Id} => throughputPer60 {oldThroughput} -> {newThroughputPer60}, ProductSpacingWaypoints {oldSpacing} -> {newSpacing}, MaxQuantityPerTransportedProduct stays {oldMaxPerTransportedProduct}";
            }
        }

        /// <summary>
        /// Both out values start at 1 so they are set even when the method returns false; the proto
        /// is then left untouched.
        /// </summary>
        private static bool TryBoostProductSpacingWaypoints(TransportProto transport, int multiplier, out int oldSpacing, out int newSpacing) {
            oldSpacing = 1;
            newSpacing = 1;

            // Returns false when the field is missing or its value is not a boxed int; the type
            // test guards the cast.
            if (ProductSpacingWaypointsField == null || !(ProductSpacingWaypointsField.GetValue(transport) is int currentSpacing)) {
                return false;
            }

            oldSpacing = currentSpacing;
            // Integer division, floored at 1. Example: spacing 6 with multiplier 3 gives 2, but
            // spacing 2 gives 0 and is raised to 1, a two-fold rather than three-fold gain.
            newSpacing = Math.Max(1, currentSpacing / multiplier);
            ProductSpacingWaypointsField.SetValue(transport, newSpacing);
            return true;
        }

        /// <summary>
        /// Passes the method body through unchanged, except that each ldsfld of
        /// MAX_TRANSFER_PER_TICK becomes a call to GetPatchedMaxTransferPerTick. Both leave one
        /// Quantity on the stack, so the surrounding code needs no change.
        /// </summary>
        private static IEnumerable<CodeInstruction> IoPortDataSendAsMuchAsTranspiler(IEnumerable<CodeInstruction> instructions) {
            foreach (var instruction in instructions) {
                if (instruction.opcode == OpCodes.Ldsfld &&
                    instruction.operand is FieldInfo field &&
                    field == MaxTransferPerTickField) {
                    s_sendAsMuchAsReplacementCount++;
                    var patched = new CodeInstruction(OpCodes.Call, GetPatchedMaxTransferPerTickMethod);
                    // Labels and exception block markers move to the replacement, so branches and
                    // try regions that started at the old load still start here.
                    patched.labels.AddRange(instruction.labels);
                    patched.blocks.AddRange(instruction.blocks);
                    yield return patched;
                } else {
                    yield return instruction;
                }
            }
        }
    }

    /// <summary>
    /// Multiplies both storage buffers of every ore sorting plant proto: the input that waits to be
    /// sorted and the output that holds each sorted product.
    /// </summary>
    internal static class OreSortersBoost {
        private const string BlockName = "Ore sorters storage";
        private static readonly FieldInfo InputBufferCapacityField = typeof(OreSortingPlantProto)
            .GetField(nameof(OreSortingPlantProto.InputBufferCapacity), BindingFlags.Public | BindingFlags.Instance);
        private static readonly FieldInfo OutputBufferCapacityField = typeof(OreSortingPlantProto)
            .GetField(nameof(OreSortingPlantProto.OutputBufferCapacity), BindingFlags.Public | BindingFlags.Instance);

        public static void Apply(ProtoRegistrator registrator, ModConfig config, Action<string> logInfo, Action<string> logWarning) {
            if (!config.EnableOreSortersStorageBoost) {
                logInfo("All Industry Boosts: Ore sorters storage disabled");
                return;
            }

            logInfo($"All Industry Boosts: {BlockName} enabled, multiplier x{config.OreSortersStorageMultiplier}");

            if (InputBufferCapacityField == null || OutputBufferCapacityField == null) {
                logWarning("All Industry Boosts: one or more OreSortingPlantProto storage fields were not found; ore sorters storage boost skipped.");
                return;
            }

            // Enumerating the iterator applies both multiplications. An empty set of ore sorter
            // protos logs a count of zero and no list.
            var updated = BoostAllOreSorterStorages(registrator, config.OreSortersStorageMultiplier).ToList();
            logInfo($"All Industry Boosts: boosted {updated.Count} ore sorter protos by x{config.OreSortersStorageMultiplier}");
            if (updated.Count > 0) {
                // As with trains, each entry already contains a comma.
                logInfo("All Industry Boosts: " + string.Join("; ", updated));
            }
        }

        /// <summary>
        /// Both buffers use the same multiplier. Example: input 100 and output 50 with multiplier 5
        /// become 500 and 250.
        /// </summary>
        private static IEnumerable<string> BoostAllOreSorterStorages(ProtoRegistrator registrator, int multiplier) {
            foreach (var sorter in registrator.PrototypesDb.All<OreSortingPlantProto>()) {
                var oldInputCapacity = sorter.InputBufferCapacity;
                var oldOutputCapacity = sorter.OutputBufferCapacity;
                InputBufferCapacityField.SetValue(sorter, oldInputCapacity * multiplier);
                OutputBufferCapacityField.SetValue(sorter, oldOutputCapacity * multiplier);
                yield return $"{sorter.Id} => InputBufferCapacity {oldInputCapacity} -> {sorter.InputBufferCapacity}, OutputBufferCapacity {oldOutputCapacity} -> {sorter.OutputBufferCapacity}";
            }
        }
    }

    /// <summary>
    /// Multiplies the focus that offices generate. It is a static value of the game, not a proto,
    /// so like the transfer limit in TransportsBoost it outlives a load.
    /// </summary>
    internal static class OfficeFocusBoost {
        private const string BlockName = "Office focus";
        private static readonly FieldInfo FocusPerOfficeField = typeof(Office)
            .GetField(nameof(Office.FOCUS_PER_OFFICE), BindingFlags.Public | BindingFlags.Static);
        /// <summary>
        /// Read once at type init, before any change, so the value set is always the vanilla value
        /// times the multiplier and never compounds. Null when the field is absent.
        /// </summary>
        private static readonly int? VanillaFocusPerOffice = (int?)FocusPerOfficeField?.GetValue(null);

        /// <summary>
        /// Takes no registrator because it writes a static field on Office directly.
        /// </summary>
        public static void Apply(ModConfig config, Action<string> logInfo, Action<string> logWarning) {
            if (!config.EnableOfficeFocusBoost) {
                logInfo("All Industry Boosts: Office focus disabled");
                return;
            }

            logInfo($"All Industry Boosts: {BlockName} enabled, multiplier x{config.OfficeFocusMultiplier}");

            if (FocusPerOfficeField == null) {
                logWarning("All Industry Boosts: Office.FOCUS_PER_OFFICE field not found; office focus boost skipped.");
                return;
            }

            // oldFocus is the value currently set, which after an earlier Apply in the same
            // process is already boosted. Example: a vanilla value of 4 with multiplier 5 is set
            // to 20 on every run, not 100 on the second.
            var oldFocus = FocusPerOfficeField.GetValue(null);
            FocusPerOfficeField.SetValue(null, VanillaFocusPerOffice * config.OfficeFocusMultiplier);
            logInfo($"All Industry Boosts: Office.FOCUS_PER_OFFICE {oldFocus} -> {FocusPerOfficeField.GetValue(null)}");
        }
    }
}
