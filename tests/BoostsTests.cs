using System;
using System.IO;
using System.Reflection;
using Mafi.Core;
using Mafi.Core.Buildings.Farms;
using Mafi.Core.Buildings.Offices;
using Mafi.Core.Buildings.OreSorting;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Trains;
using Mafi.Core.Vehicles.Excavators;
using Mafi.Core.Vehicles.Trucks;
using Xunit;

// The transfer limit, the office focus and the console are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AllIndustryBoosts.Tests {
    public class BoostsTests {
        private static readonly ProductProto Wheat = new ProductProto("Wheat");

        /// <summary>
        /// Loads the mod as the game does, over the given protos, and returns what it logged.
        /// </summary>
        private static string Load(string settings, params Proto[] protos) {
            var db = new ProtosDb();
            foreach (var proto in protos) db.Add(proto);
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try {
                new AllIndustryBoosts(new ModManifest(settings)).RegisterPrototypes(new ProtoRegistrator(db));
            } finally {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        private static Quantity Send(int quantity) {
            return new IoPortData().SendAsMuchAs(new ProductQuantity(Wheat, new Quantity(quantity)));
        }

        [Fact]
        public void LoadingRunsEveryBoostInOrder() {
            var log = Load(null);

            var last = -1;
            foreach (var block in new[] { "Farms output", "Trucks capacity", "Excavators bucket capacity", "Trains capacity",
                                          "Transports throughput", "Ore sorters storage", "Office focus" }) {
                var at = log.IndexOf($"All Industry Boosts: {block} enabled", StringComparison.Ordinal);
                Assert.True(at > last, block);
                last = at;
            }
        }

        [Fact]
        public void FalseFlagTurnsItsBoostOffAndLeavesProtosUntouched() {
            var truck = new TruckProto("Truck", new Quantity(20));
            var focus = Office.FOCUS_PER_OFFICE;

            var log = Load("{\"enable_trucks_capacity_boost\": false, \"enable_office_focus_boost\": false}", truck);

            Assert.Equal(20, truck.CapacityBase.Value);
            Assert.Equal(focus, Office.FOCUS_PER_OFFICE);
            Assert.Contains("All Industry Boosts: Trucks capacity disabled", log);
            Assert.Contains("All Industry Boosts: Office focus disabled", log);
        }

        [Fact]
        public void MultiplierOfZeroOrLessWarnsAndTakesTheDefault() {
            var truck = new TruckProto("Truck", new Quantity(20));

            var log = Load("{\"trucks_capacity_multiplier\": -2}", truck);

            Assert.Equal(100, truck.CapacityBase.Value);
            Assert.Contains("Warning: All Industry Boosts: invalid trucks_capacity_multiplier=-2, using default 5", log);
        }

        [Fact]
        public void FarmsOutputIsMultipliedByTheDefaultAndKeepsItsProduct() {
            var crop = new CropProto("Crop", new ProductQuantity(Wheat, new Quantity(4)));

            Load("{}", crop);

            Assert.Equal(40, crop.ProductProduced.Quantity.Value);
            Assert.Same(Wheat, crop.ProductProduced.Product);
        }

        [Fact]
        public void EveryTruckCapacityIsMultiplied() {
            var small = new TruckProto("Small", new Quantity(20));
            var large = new TruckProto("Large", new Quantity(45));

            var log = Load("{\"trucks_capacity_multiplier\": 3}", small, large);

            Assert.Equal(60, small.CapacityBase.Value);
            Assert.Equal(135, large.CapacityBase.Value);
            Assert.Contains("All Industry Boosts: Small => 20 -> 60, Large => 45 -> 135", log);
        }

        [Fact]
        public void ExcavatorBucketIsMultiplied() {
            var excavator = new ExcavatorProto("Excavator", new Quantity(6));

            Load("{\"excavators_bucket_multiplier\": 3}", excavator);

            Assert.Equal(18, excavator.Capacity.Value);
        }

        [Fact]
        public void WagonCapacitiesAreMultipliedAndSubCarsShareTheNewTotal() {
            var wagon = new CargoWagonProto("Wagon", new Quantity(40), 2);

            Load("{\"trains_capacity_multiplier\": 5}", wagon);

            var baseCapacity = (Quantity)typeof(CargoWagonProto)
                .GetField("m_baseCapacity", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wagon);
            Assert.Equal(200, baseCapacity.Value);
            Assert.Equal(200, wagon.Capacity.Value);
            Assert.Equal(100, wagon.SubCarCapacity.Value);
        }

        [Fact]
        public void TransportSpacingIsDividedAndFlooredAtOneAndThroughputFollows() {
            var wide = new TransportProto("Wide", new Quantity(2), 8);
            var narrow = new TransportProto("Narrow", new Quantity(2), 2);

            Load("{\"transports_throughput_multiplier\": 3}", wide, narrow);

            Assert.Equal(2, wide.ProductSpacingWaypoints);
            Assert.Equal(1.0, wide.ThroughputPerTick.Value);
            Assert.Equal(60, wide.ThroughputPer60.Value);
            Assert.Equal(1, narrow.ProductSpacingWaypoints);
            Assert.Equal(120, narrow.ThroughputPer60.Value);
            Assert.Equal(2, wide.MaxQuantityPerTransportedProduct.Value);
        }

        [Fact]
        public void TransferLimitIsRaisedThroughSendAsMuchAsAndNeverCompounds() {
            Load("{\"transports_throughput_multiplier\": 1}");
            var vanilla = Send(1000).Value;

            Load("{\"transports_throughput_multiplier\": 3}");
            Assert.Equal(vanilla * 3, Send(1000).Value);
            Assert.Equal(5, Send(5).Value);

            var log = Load("{\"transports_throughput_multiplier\": 2}");
            Assert.Equal(vanilla * 2, Send(1000).Value);
            Assert.DoesNotContain("Error:", log);
        }

        [Fact]
        public void EveryOreSorterStorageIsMultiplied() {
            var sorter = new OreSortingPlantProto("Sorter", new Quantity(40), new Quantity(20));

            var log = Load("{\"ore_sorters_storage_multiplier\": 6}", sorter);

            Assert.Equal(240, sorter.InputBufferCapacity.Value);
            Assert.Equal(120, sorter.OutputBufferCapacity.Value);
            Assert.Contains("All Industry Boosts: Sorter => InputBufferCapacity 40 -> 240, OutputBufferCapacity 20 -> 120", log);
        }

        [Fact]
        public void OfficeFocusIsVanillaTimesTheMultiplierOnEveryLoad() {
            Load("{\"office_focus_multiplier\": 1}");
            var vanilla = Office.FOCUS_PER_OFFICE;

            Load("{\"office_focus_multiplier\": 7}");
            Assert.Equal(vanilla * 7, Office.FOCUS_PER_OFFICE);

            Load("{\"office_focus_multiplier\": 2}");
            Assert.Equal(vanilla * 2, Office.FOCUS_PER_OFFICE);
        }
    }
}
