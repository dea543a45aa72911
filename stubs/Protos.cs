// Stands in for the game, which is not here: the protos and static values that the mod boosts,
// with the members it reads and writes by name, and the port transfer that it patches.
using System.Runtime.CompilerServices;
using Mafi.Core.Entities.Dynamic;
using Mafi.Core.Entities.Static;
using Mafi.Core.Prototypes;

namespace Mafi.Core.Entities.Dynamic {
    public abstract class DynamicEntityProto : Proto {
        protected DynamicEntityProto(string id) : base(id) { }
    }
}

namespace Mafi.Core.Entities.Static {
    public abstract class StaticEntityProto : Proto {
        protected StaticEntityProto(string id) : base(id) { }
    }
}

namespace Mafi.Core.Buildings.Farms {
    public sealed class CropProto : Proto {
        public readonly ProductQuantity ProductProduced;

        public CropProto(string id, ProductQuantity productProduced) : base(id) {
            ProductProduced = productProduced;
        }
    }
}

namespace Mafi.Core.Vehicles.Trucks {
    public sealed class TruckProto : DynamicEntityProto {
        public readonly Quantity CapacityBase;

        public TruckProto(string id, Quantity capacityBase) : base(id) {
            CapacityBase = capacityBase;
        }
    }
}

namespace Mafi.Core.Vehicles.Excavators {
    public sealed class ExcavatorProto : DynamicEntityProto {
        /// <summary>
        /// What one bucket holds.
        /// </summary>
        public readonly Quantity Capacity;

        public ExcavatorProto(string id, Quantity capacity) : base(id) {
            Capacity = capacity;
        }
    }
}

namespace Mafi.Core.Trains {
    /// <summary>
    /// A wagon made of SubCarCount sub-cars that share its Capacity evenly.
    /// </summary>
    public sealed class CargoWagonProto : DynamicEntityProto {
        private readonly Quantity m_baseCapacity;

        public CargoWagonProto(string id, Quantity baseCapacity, int subCarCount) : base(id) {
            m_baseCapacity = baseCapacity;
            SubCarCount = subCarCount;
            Capacity = m_baseCapacity;
            SubCarCapacity = Capacity / subCarCount;
        }

        public Quantity Capacity { get; }

        public Quantity SubCarCapacity { get; }

        public int SubCarCount { get; }
    }
}

namespace Mafi.Core.Factory.Transports {
    /// <summary>
    /// A conveyor. Products travel ProductSpacingWaypoints apart, each holding at most
    /// MaxQuantityPerTransportedProduct, which gives its throughput.
    /// </summary>
    public sealed class TransportProto : StaticEntityProto {
        public readonly Quantity MaxQuantityPerTransportedProduct;
        public readonly int ProductSpacingWaypoints;
        public readonly PartialQuantity ThroughputPerTick;
        public readonly Quantity ThroughputPer60;

        public TransportProto(string id, Quantity maxQuantityPerTransportedProduct, int productSpacingWaypoints) : base(id) {
            MaxQuantityPerTransportedProduct = maxQuantityPerTransportedProduct;
            ProductSpacingWaypoints = productSpacingWaypoints;
            ThroughputPerTick = maxQuantityPerTransportedProduct.AsPartial / productSpacingWaypoints;
            ThroughputPer60 = maxQuantityPerTransportedProduct * 60 / productSpacingWaypoints;
        }
    }
}

namespace Mafi.Core.Buildings.OreSorting {
    public sealed class OreSortingPlantProto : StaticEntityProto {
        /// <summary>
        /// Holds the mixed ore waiting to be sorted.
        /// </summary>
        public readonly Quantity InputBufferCapacity;
        /// <summary>
        /// Holds each sorted product until it is taken away.
        /// </summary>
        public readonly Quantity OutputBufferCapacity;

        public OreSortingPlantProto(string id, Quantity inputBufferCapacity, Quantity outputBufferCapacity) : base(id) {
            InputBufferCapacity = inputBufferCapacity;
            OutputBufferCapacity = outputBufferCapacity;
        }
    }
}

namespace Mafi.Core.Buildings.Offices {
    public static class Office {
        /// <summary>
        /// The focus that one office generates.
        /// </summary>
        public static int FOCUS_PER_OFFICE = 10;
    }
}

namespace Mafi.Core.Ports.Io {
    public static class IoPort {
        public static readonly Quantity MAX_TRANSFER_PER_TICK = new Quantity(10);
    }

    public sealed class IoPortData {
        /// <summary>
        /// Sends as much of the given products as one tick allows and returns the quantity sent.
        /// The limit is read once, straight from the field. Not inlined, so that a runtime patch
        /// of this method reaches every caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quantity SendAsMuchAs(ProductQuantity productQuantity) {
            var limit = IoPort.MAX_TRANSFER_PER_TICK;
            return productQuantity.Quantity.Value < limit.Value ? productQuantity.Quantity : limit;
        }
    }
}
