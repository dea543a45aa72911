// Plays the game loader's part, and no more: registers a few vanilla protos of each kind, loads
// the mod with the settings file named by the first argument (none: all defaults), then sends one
// batch through a port.
using System;
using System.IO;
using Mafi.Core;
using Mafi.Core.Buildings.Farms;
using Mafi.Core.Buildings.OreSorting;
using Mafi.Core.Factory.Transports;
using Mafi.Core.Mods;
using Mafi.Core.Ports.Io;
using Mafi.Core.Products;
using Mafi.Core.Prototypes;
using Mafi.Core.Trains;
using Mafi.Core.Vehicles.Excavators;
using Mafi.Core.Vehicles.Trucks;

var db = new ProtosDb();
var wheat = new ProductProto("Wheat");
db.Add(new CropProto("WheatCrop", new ProductQuantity(wheat, new Quantity(4))));
db.Add(new CropProto("PotatoCrop", new ProductQuantity(new ProductProto("Potato"), new Quantity(6))));
db.Add(new TruckProto("TruckT1", new Quantity(20)));
db.Add(new TruckProto("TruckT2", new Quantity(45)));
db.Add(new ExcavatorProto("ExcavatorT1", new Quantity(6)));
db.Add(new CargoWagonProto("WagonLoose", new Quantity(40), 2));
db.Add(new TransportProto("FlatConveyor", new Quantity(1), 8));
db.Add(new TransportProto("FlatConveyorT2", new Quantity(1), 4));
db.Add(new OreSortingPlantProto("OreSorter", new Quantity(40), new Quantity(20)));

var settings = args.Length > 0 ? File.ReadAllText(args[0]) : null;
var mod = new AllIndustryBoosts.AllIndustryBoosts(new ModManifest(settings));
mod.RegisterPrototypes(new ProtoRegistrator(db));

var batch = new ProductQuantity(wheat, new Quantity(100));
var sent = new IoPortData().SendAsMuchAs(batch);
Console.WriteLine($"Example: IoPortData.SendAsMuchAs sent {sent} of {batch.Quantity} {batch.Product.Id} in one tick");
