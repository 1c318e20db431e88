// The start: it plays Unity's part. It builds a scene of the game's managers, makes a god's ritual
// effects from a file as Unity fills them from the god's asset, applies and removes them, and
// prints the values they change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Abilities.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Breeding.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Logic;
using UnityEngine;

namespace ElleLia.VF.Examples.Ritual
{
    /// <summary>
    /// Runs the ritual effects of one god, read from the file given, on a scene of the game.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Gives the id, printed name and base value of each player statistic. The same table seeds
        /// StatisticsObjectManager and drives the printed lines, so an effect reading an id missing
        /// here throws KeyNotFoundException.
        /// </summary>
        private static readonly (uint Id, string Name, float BaseValue)[] STATISTICS =
        {
            (196634, "damage", 10f), (196614, "inventory max weight", 50f), (196622, "nutrition degeneration", 1f),
            (196624, "hydration degeneration", 1f), (196628, "rest degeneration", 1f), (196643, "dirtiness increment", 1f),
        };

        /// <summary>
        /// p_args[0] is the path of a JSON array whose items carry "type", the class name of an
        /// effect, and "data", its serialized fields; with no argument this throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void Main(string[] p_args)
        {
            // Matched below by short name, so Single throws if no class, or more than one, has the
            // given name.
            Type[] l_effectTypes = typeof(IRitualEffect).Assembly.GetTypes().Where(p_type => typeof(IRitualEffect).IsAssignableFrom(p_type) && p_type.IsClass).ToArray();
            using JsonDocument l_file = JsonDocument.Parse(File.ReadAllText(p_args[0]));
            // The file's order is kept, and it is the order in which effects are printed, applied
            // and removed.
            List<IRitualEffect> l_effects = l_file.RootElement.EnumerateArray()
                .Select(p_item => (IRitualEffect)JsonUtility.FromJson(p_item.GetProperty("data").GetRawText(),
                    l_effectTypes.Single(p_type => p_type.Name == p_item.GetProperty("type").GetString())))
                .ToList();

            ConstructionSceneManager l_constructions = new ConstructionSceneManager();
            // Together with BuildOneOfEach this gives two farmsheds and one of each other
            // building, all built before any effect is applied.
            l_constructions.Build(new FarmshedObjectManager());
            BuildOneOfEach(l_constructions);
            ExpeditionController[] l_expeditions = { new ExpeditionController(), new ExpeditionController() };
            Ability[] l_abilities = { new Ability(), new Ability() };
            AgricultureSceneManager l_agriculture = new AgricultureSceneManager();
            SettlersSceneManager l_settlers = new SettlersSceneManager();
            SettlersConsumptionSceneManager l_consumption = new SettlersConsumptionSceneManager();
            TaxesSceneManager l_taxes = new TaxesSceneManager();
            StatisticsObjectManager l_statistics = new StatisticsObjectManager(STATISTICS.ToDictionary(p_statistic => new UintID(p_statistic.Id), p_statistic => p_statistic.BaseValue));
            Project l_project = new Project();
            // GetElement returns the first element assignable to the asked type, or null when none
            // is, so each manager type should appear once.
            SceneContainer l_scene = new SceneContainer(l_project, l_constructions, new RaidsSceneManager(new SectorController(l_expeditions)),
                new AbilitiesSceneManager(l_abilities), l_agriculture, l_settlers, l_consumption, l_taxes);
            // Set after the scene exists because Player takes the scene, while the scene takes the
            // project that holds the player.
            l_project.Player = new Player(l_scene, l_statistics);
            // A new, empty asset passed as the selected god to every Apply and Remove.
            GodDefinitionSO l_god = new GodDefinitionSO();

            void PrintState(string p_title)
            {
                // Collected before each print, so listeners of OnTaxCollected run. The total grows
                // over the three prints, starting at 37 with no effect applied.
                l_taxes.CollectTax(37);
                Console.WriteLine($"-- {p_title}");
                Print("farmshed efficiency", l_constructions.GetWithImplementer<IFarmshedObjectManager>().Select(p_farmshed => p_farmshed.EfficiencyController.Efficiency));
                Print("husbandry efficiency", l_constructions.GetWithImplementer<HusbandryObjectManager>().Select(p_husbandry => p_husbandry.EfficiencyController.Efficiency));
                // The program never refreshes the timers, so this shows only what the effects
                // refreshed.
                Print("husbandry renewal timer speed", l_constructions.GetWithImplementer<HusbandryObjectManager>().Select(p_husbandry => p_husbandry.RenewalTimersSpeed));
                Print("gathering efficiency", l_constructions.GetWithImplementer<IGatheringBuildingManager>().Select(p_building => p_building.EfficiencyController.Efficiency));
                // Filters on the concrete class, so husbandry objects, which only implement
                // IProductionBuildingManager, are not listed here.
                Print("production efficiency", l_constructions.GetWithImplementer<ProductionBuildingManager>().Select(p_building => p_building.EfficiencyController.Efficiency));
                Print("expedition timer speed", l_expeditions.Select(p_expedition => p_expedition.TimerSpeed));
                Print("expedition silver multiplier", l_expeditions.Select(p_expedition => p_expedition.SilverRewardMultiplier));
                Print("expedition experience multiplier", l_expeditions.Select(p_expedition => p_expedition.ExperienceMultiplier));
                Print("ability task experience multiplier", l_abilities.Select(p_ability => p_ability.TaskExperienceMultiplier));
                Console.WriteLine($"crops grow multiplier: {l_agriculture.GrowMultiplier:0.###}");
                // A stored value that stays 1 unless an effect calls RefreshTimeMultiplier.
                Console.WriteLine($"settlers appear time multiplier: {l_settlers.AppearingController.TimeMultiplier:0.###}");
                Console.WriteLine($"settlers consumption multiplier: {l_consumption.ConsumptionMultiplier:0.###}");
                Console.WriteLine($"collected taxes: {l_taxes.CollectedTaxes}");
                foreach ((uint l_id, string l_name, float _) in STATISTICS)
                {
                    Console.WriteLine($"player {l_name}: {l_statistics.GetStatistic(new UintID(l_id)).Value:0.###}");
                }
            }

            foreach (IRitualEffect l_effect in l_effects)
            {
                Console.WriteLine(l_effect.GetLocalizedEffectText());
            }
            PrintState("before the ritual");
            // Effects apply in file order and, at 91, are removed in that same order.
            l_effects.ForEach(p_effect => p_effect.Apply(l_scene, l_god));
            // These buildings come after Apply and show whether active effects also reach
            // buildings built later.
            BuildOneOfEach(l_constructions);
            PrintState("blessed, one more of each building built");
            l_effects.ForEach(p_effect => p_effect.Remove(l_scene, l_god));
            PrintState("effects removed");
        }

        private static void BuildOneOfEach(ConstructionSceneManager p_constructions)
        {
            p_constructions.Build(new FarmshedObjectManager());
            p_constructions.Build(new HusbandryObjectManager());
            p_constructions.Build(new GatheringBuildingManager());
            p_constructions.Build(new ProductionBuildingManager());
        }

        /// <summary>
        /// Numbers the values from 1 in sequence order, such as "farmshed efficiency 2: 1.3", with
        /// at most three decimals; an empty sequence prints nothing.
        /// </summary>
        private static void Print(string p_name, IEnumerable<float> p_values)
        {
            int l_number = 1;
            foreach (float l_value in p_values)
            {
                Console.WriteLine($"{p_name} {l_number++}: {l_value:0.###}");
            }
        }
    }
}
