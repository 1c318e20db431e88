/*
 * Tests ritual effects one at a time. Each effect is read from JSON in the shape the god's asset
 * stores, and is run against a small scene that holds only the managers it acts on. AssertBlessing
 * then checks the formatted text and the watched values at three points: before Apply, after Apply
 * and after Remove. The helpers build scenes, a statistics manager whose tracked ids all start at
 * 10, and construction managers that already have buildings registered. Every Fact makes fresh
 * objects, so only the God instance is shared between tests.
 */
using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Abilities.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Breeding.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Gods.RitualEffects.Logic;
using ElleLia.VF.Raids.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.RitualEffects.Logic;
using UnityEngine;
using Xunit;

namespace ElleLia.VF.Tests
{
    /// <summary>
    /// Each ritual effect, configured as the god's asset would, shows its text, changes its game
    /// value on Apply and brings it back on Remove.
    /// </summary>
    public class RitualEffectTests
    {
        /// <summary>
        /// One shared definition is passed to every Apply and Remove call. No test reads or changes
        /// it, so sharing it across Facts does not couple them.
        /// </summary>
        internal static readonly GodDefinitionSO God = new GodDefinitionSO();

        /// <summary>
        /// p_value is spliced into the JSON as it is, so it can be a number or a nested object such
        /// as a modifier. p_textField changes because some effects keep their label under
        /// "_labelLocalizedText" instead of "_text".
        /// </summary>
        internal static T Effect<T>(string p_field, string p_value, string p_textField = "_text")
        {
            // The doubled braces come out as single ones. For ("_multiplier", "1.5",
            // "_labelLocalizedText") the JSON is
            // {"_multiplier":1.5,"_labelLocalizedText":{"_value":"Blessing {0}"}}, and the
            // expected texts show how each effect fills {0}.
            return JsonUtility.FromJson<T>($"{{\"{p_field}\":{p_value},\"{p_textField}\":{{\"_value\":\"Blessing {{0}}\"}}}}");
        }

        internal static ISceneContainer Scene(params object[] p_elements)
        {
            // The Project must exist before the SceneContainer. The Player is then built on that
            // same scene with the same elements and attached to the project afterwards.
            Project l_project = new Project();
            SceneContainer l_scene = new SceneContainer(l_project, p_elements);
            l_project.Player = new Player(l_scene, p_elements);
            return l_scene;
        }

        internal static StatisticsObjectManager Statistics()
        {
            // These six ids are the ones the statistics tests read. Every one starts at 10, so 10
            // is the baseline those tests pass as p_without.
            uint[] l_ids = { 196634, 196614, 196622, 196624, 196628, 196643 };
            return new StatisticsObjectManager(l_ids.ToDictionary(p_id => new UintID(p_id), p_id => 10f));
        }

        internal static float Read(StatisticsObjectManager p_statistics, uint p_id)
        {
            // Returns the current value of the statistic with that id, with any applied modifiers
            // included.
            return p_statistics.GetStatistic(new UintID(p_id)).Value;
        }

        private static void AssertBlessing(IRitualEffect p_effect, ISceneContainer p_scene, string p_text, float p_without, float p_with, params Func<float>[] p_values)
        {
            // The text is checked before anything is applied, so the label does not depend on
            // Apply having run.
            Assert.Equal(p_text, p_effect.GetLocalizedEffectText());
            // The baseline is checked first so that a pass after Apply cannot come from a starting
            // value that already matched. Comparisons use 3 decimal places, which absorbs float
            // error such as 1 * 1.3.
            Assert.All(p_values, p_value => Assert.Equal(p_without, p_value(), 3));
            p_effect.Apply(p_scene, God);
            Assert.All(p_values, p_value => Assert.Equal(p_with, p_value(), 3));
            // Remove must bring every value back exactly to the baseline. This catches effects
            // that undo a different amount than they applied.
            p_effect.Remove(p_scene, God);
            Assert.All(p_values, p_value => Assert.Equal(p_without, p_value(), 3));
        }

        /// <summary>
        /// The scene holds only the construction manager, so the effect must find its buildings
        /// through that manager. The out parameter exposes the manager, but every caller here
        /// discards it.
        /// </summary>
        internal static ISceneContainer Built(out ConstructionSceneManager p_constructions, params object[] p_implementers)
        {
            p_constructions = new ConstructionSceneManager();
            foreach (object l_implementer in p_implementers)
            {
                // Buildings are registered before the scene is built, so they are already present
                // when the effect is applied.
                p_constructions.Build(l_implementer);
            }
            return Scene(p_constructions);
        }

        [Fact]
        public void AbilityExperience_RaisesEveryAbilitysTaskExperience()
        {
            Ability[] l_abilities = { new Ability(), new Ability() };
            // Two abilities are checked so the effect is shown to change every ability, not only
            // the first.
            AssertBlessing(Effect<AbilityExperienceModifierRitualEffect>("_experienceMultiplier", "0.25"), Scene(new AbilitiesSceneManager(l_abilities)),
                "Blessing 0.25", 1f, 1.25f, l_abilities.Select(p_ability => (Func<float>)(() => p_ability.TaskExperienceMultiplier)).ToArray());
        }

        [Fact]
        public void AgricultureWorkEfficiency_RaisesEveryFarmshed()
        {
            FarmshedObjectManager[] l_farmsheds = { new FarmshedObjectManager(), new FarmshedObjectManager() };
            AssertBlessing(Effect<AgricultureWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), Built(out _, l_farmsheds),
                "Blessing 0.3", 1f, 1.3f, l_farmsheds.Select(p_farmshed => (Func<float>)(() => p_farmshed.EfficiencyController.Efficiency)).ToArray());
        }

        [Fact]
        public void AnimalsRenewalResourcesTimer_SpeedsEveryHusbandrysTimers()
        {
            HusbandryObjectManager[] l_husbandries = { new HusbandryObjectManager(), new HusbandryObjectManager() };
            // This effect formats its fraction as a whole number, so 0.2 shows as "Blessing 20".
            // The agriculture efficiency effect shows 0.3 as it is.
            AssertBlessing(Effect<AnimalsRenewalResourcesTimerModifierRitualEffect>("_timeModifier", "0.2"), Built(out _, l_husbandries),
                "Blessing 20", 1f, 1.2f, l_husbandries.Select(p_husbandry => (Func<float>)(() => p_husbandry.RenewalTimersSpeed)).ToArray());
        }

        private static (ExpeditionController[], ISceneContainer) Expeditions()
        {
            ExpeditionController[] l_expeditions = { new ExpeditionController(), new ExpeditionController(), new ExpeditionController() };
            // The three expeditions are split over two sectors, two in the first and one in the
            // second. A raid effect therefore has to reach expeditions in every sector to pass.
            return (l_expeditions, Scene(new RaidsSceneManager(new SectorController(l_expeditions[0], l_expeditions[1]), new SectorController(l_expeditions[2]))));
        }

        [Fact]
        public void RaidsTime_SpeedsEveryExpeditionsTimer()
        {
            (ExpeditionController[] l_expeditions, ISceneContainer l_scene) = Expeditions();
            AssertBlessing(Effect<RaidsTimeModifierRitualEffect>("_speedModifier", "0.25"), l_scene,
                "Blessing 0.25", 1f, 1.25f, l_expeditions.Select(p_expedition => (Func<float>)(() => p_expedition.TimerSpeed)).ToArray());
        }

        [Fact]
        public void SilverFromRaids_RaisesEveryExpeditionsSilverReward()
        {
            (ExpeditionController[] l_expeditions, ISceneContainer l_scene) = Expeditions();
            AssertBlessing(Effect<SilverFromRaidsModifierRitualEffect>("_silverModifier", "0.15"), l_scene,
                "Blessing 15", 1f, 1.15f, l_expeditions.Select(p_expedition => (Func<float>)(() => p_expedition.SilverRewardMultiplier)).ToArray());
        }

        [Fact]
        public void WarriorExpFromRaids_RaisesEveryExpeditionsExperience()
        {
            (ExpeditionController[] l_expeditions, ISceneContainer l_scene) = Expeditions();
            AssertBlessing(Effect<WarriorExpFromRaidsModifierRitualEffect>("_experienceModifier", "0.1"), l_scene,
                "Blessing 10", 1f, 1.1f, l_expeditions.Select(p_expedition => (Func<float>)(() => p_expedition.ExperienceMultiplier)).ToArray());
        }

        [Fact]
        public void CropsGrow_MultipliesTheCropsGrowth()
        {
            AgricultureSceneManager l_agriculture = new AgricultureSceneManager();
            // The value here is a multiplier, not a modifier added to 1. So 1.5 sets the growth
            // multiplier straight to 1.5.
            AssertBlessing(Effect<CropsGrowMultiplierRitualEffect>("_multiplier", "1.5", "_labelLocalizedText"), Scene(l_agriculture),
                "Blessing 1.5", 1f, 1.5f, () => l_agriculture.GrowMultiplier);
        }

        [Fact]
        public void HusbandryWorkEfficiency_RaisesEveryHusbandry()
        {
            HusbandryObjectManager[] l_husbandries = { new HusbandryObjectManager(), new HusbandryObjectManager() };
            AssertBlessing(Effect<HusbandryWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), Built(out _, l_husbandries),
                "Blessing 0.3", 1f, 1.3f, l_husbandries.Select(p_husbandry => (Func<float>)(() => p_husbandry.EfficiencyController.Efficiency)).ToArray());
        }

        [Fact]
        public void PlayerDamage_RaisesThePlayersDamage()
        {
            StatisticsObjectManager l_statistics = Statistics();
            // A percentage modifier of 0.2 on the baseline of 10 gives 12, and its text shows
            // "20%".
            AssertBlessing(Effect<PlayerDamageModifierRitualEffect>("_modifier", "{\"_value\":0.2,\"_isPercentage\":true}", "_labelLocalizedText"), Scene(l_statistics),
                "Blessing 20%", 10f, 12f, () => Read(l_statistics, 196634));
            // Without "_isPercentage" the value 5 is shown as a plain number with no percent sign.
            Assert.Equal("Blessing 5", Effect<PlayerDamageModifierRitualEffect>("_modifier", "{\"_value\":5}", "_labelLocalizedText").GetLocalizedEffectText());
        }

        [Fact]
        public void PlayerIncreaseCapacity_RaisesThePlayersMaxWeight()
        {
            StatisticsObjectManager l_statistics = Statistics();
            // A flat modifier adds its value, so 10 + 15 gives 25.
            AssertBlessing(Effect<PlayerIncreaseCapacityRitualEffect>("_modifier", "{\"_value\":15}", "_labelLocalizedText"), Scene(l_statistics),
                "Blessing 15", 10f, 25f, () => Read(l_statistics, 196614));
        }

        [Fact]
        public void SlowdownPlayerStatDegeneration_LowersTheFourDegenerations()
        {
            StatisticsObjectManager l_statistics = Statistics();
            // These are four of the six ids from Statistics(). All four must drop together, and
            // 196634 and 196614 are not watched here.
            uint[] l_ids = { 196622, 196624, 196628, 196643 };
            // A percentage of -0.3 on 10 gives 7, and its text shows "-30%".
            AssertBlessing(Effect<SlowdownPlayerStatDegenerationRitualEffect>("_modifier", "{\"_value\":-0.3}", "_labelLocalizedText"), Scene(l_statistics),
                "Blessing -30%", 10f, 7f, l_ids.Select(p_id => (Func<float>)(() => Read(l_statistics, p_id))).ToArray());
            // Setting "_isPercentage" to false explicitly gives the plain form "-2", with no
            // percent sign.
            Assert.Equal("Blessing -2", Effect<SlowdownPlayerStatDegenerationRitualEffect>("_modifier", "{\"_value\":-2,\"_isPercentage\":false}", "_labelLocalizedText").GetLocalizedEffectText());
        }

        [Fact]
        public void GatheringWorkEfficiency_RaisesEveryGatheringBuilding()
        {
            GatheringBuildingManager[] l_buildings = { new GatheringBuildingManager(), new GatheringBuildingManager() };
            AssertBlessing(Effect<GatheringWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), Built(out _, l_buildings),
                "Blessing 0.3", 1f, 1.3f, l_buildings.Select(p_building => (Func<float>)(() => p_building.EfficiencyController.Efficiency)).ToArray());
        }

        [Fact]
        public void ProductionWorkEfficiency_RaisesEveryProductionBuilding()
        {
            ProductionBuildingManager[] l_buildings = { new ProductionBuildingManager(), new ProductionBuildingManager() };
            AssertBlessing(Effect<ProductionWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), Built(out _, l_buildings),
                "Blessing 0.3", 1f, 1.3f, l_buildings.Select(p_building => (Func<float>)(() => p_building.EfficiencyController.Efficiency)).ToArray());
        }

        [Fact]
        public void SettlersAppearTime_ChangesTheAppearTimeMultiplier()
        {
            SettlersSceneManager l_settlers = new SettlersSceneManager();
            AssertBlessing(Effect<SettlersAppearTimeModifierRitualEffect>("_timeModifier", "0.15"), Scene(l_settlers),
                "Blessing 15", 1f, 1.15f, () => l_settlers.AppearingController.TimeMultiplier);
        }

        [Fact]
        public void SettlersConsumption_LowersTheConsumption()
        {
            SettlersConsumptionSceneManager l_consumption = new SettlersConsumptionSceneManager();
            // A negative modifier lowers the multiplier: 1 - 0.2 gives 0.8, and the text shows
            // "-20".
            AssertBlessing(Effect<SettlersConsumptionModifierRitualEffect>("_modifier", "-0.2"), Scene(l_consumption),
                "Blessing -20", 1f, 0.8f, () => l_consumption.ConsumptionMultiplier);
        }

        [Fact]
        public void SilverFromTaxes_AddsAShareOfEachCollectedTax()
        {
            TaxesSceneManager l_taxes = new TaxesSceneManager();
            ISceneContainer l_scene = Scene(l_taxes);
            // This effect changes what CollectTax adds, not a stored multiplier, so it is checked
            // by collecting tax rather than through AssertBlessing.
            IRitualEffect l_effect = Effect<SilverFromTaxesModifierRitualEffect>("_taxModifier", "0.1");

            Assert.Equal("Blessing 10", l_effect.GetLocalizedEffectText());
            l_effect.Apply(l_scene, God);
            // With the 0.1 share active, collecting 37 adds 4 more, so the total becomes 41.
            l_taxes.CollectTax(37);
            Assert.Equal(41, l_taxes.CollectedTaxes);
            l_effect.Remove(l_scene, God);
            // After Remove, another 37 is added with no share, giving 41 + 37 = 78. This shows the
            // bonus stopped.
            l_taxes.CollectTax(37);
            Assert.Equal(78, l_taxes.CollectedTaxes);
        }
    }
}
