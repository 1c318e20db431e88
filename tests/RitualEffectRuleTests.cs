/*
 * Checks the behaviour that the ritual effects must keep on a scene built for each test. Every
 * effect class is created from empty JSON and must show "-". Construction effects must reach
 * buildings built while they are active and leave them once removed. Further checks cover
 * husbandry objects skipped by the production effect, efficiency modifiers that add up, crops
 * multipliers kept per god, flat and percentage statistic modifiers, and an unknown statistic id
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Agriculture.Logic;
using ElleLia.VF.Breeding.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using ElleLia.VF.Gods.RitualEffects.Logic;
using ElleLia.VF.Settlement.Logic;
using ElleLia.VF.Settlement.RitualEffects.Logic;
using UnityEngine;
using Xunit;
using static ElleLia.VF.Tests.RitualEffectTests;

namespace ElleLia.VF.Tests
{
    /// <summary>
    /// The rules the ritual effects rest on: empty texts, buildings built later, husbandry skipped by
    /// production, modifiers adding up, crops multipliers per god and statistic modifiers.
    /// </summary>
    public class RitualEffectRuleTests
    {
        [Fact]
        public void EveryEffectWithoutLocalizedText_ShowsADash()
        {
            Type[] l_effects = typeof(IRitualEffect).Assembly.GetTypes().Where(p_type => typeof(IRitualEffect).IsAssignableFrom(p_type) && p_type.IsClass).ToArray();

            // Counts every IRitualEffect class in the assembly, so adding or removing one breaks
            // this line.
            Assert.Equal(16, l_effects.Length);
            // With "{}" every field keeps its default, and LocalizedString fields are created
            // empty.
            Assert.All(l_effects, p_type => Assert.Equal("-", ((IRitualEffect)JsonUtility.FromJson("{}", p_type)).GetLocalizedEffectText()));
        }

        /// <summary>
        /// Each row holds an effect with a modifier of 0.3, a factory for a fresh building, and a
        /// reader of the changed value. The renewal row refreshes before reading, because
        /// RenewalTimersSpeed is stored.
        /// </summary>
        public static TheoryData<IRitualEffect, Func<object>, Func<object, float>> ConstructionEffects => new TheoryData<IRitualEffect, Func<object>, Func<object, float>>
        {
            { Effect<AgricultureWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), () => new FarmshedObjectManager(), p_building => ((FarmshedObjectManager)p_building).EfficiencyController.Efficiency },
            { Effect<HusbandryWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), () => new HusbandryObjectManager(), p_building => ((HusbandryObjectManager)p_building).EfficiencyController.Efficiency },
            { Effect<GatheringWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), () => new GatheringBuildingManager(), p_building => ((GatheringBuildingManager)p_building).EfficiencyController.Efficiency },
            { Effect<ProductionWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3"), () => new ProductionBuildingManager(), p_building => ((ProductionBuildingManager)p_building).EfficiencyController.Efficiency },
            { Effect<AnimalsRenewalResourcesTimerModifierRitualEffect>("_timeModifier", "0.3"), () => new HusbandryObjectManager(), p_building =>
                {
                    ((HusbandryObjectManager)p_building).RefreshAnimalsRenewalResourcesTimers();
                    return ((HusbandryObjectManager)p_building).RenewalTimersSpeed;
                } },
        };

        [Theory]
        [MemberData(nameof(ConstructionEffects))]
        public void ConstructionEffect_CoversBuildingsBuiltWhileActiveOnly(IRitualEffect p_effect, Func<object> p_newBuilding, Func<object, float> p_read)
        {
            ISceneContainer l_scene = Built(out ConstructionSceneManager l_constructions);
            p_effect.Apply(l_scene, God);
            object l_whileActive = p_newBuilding();
            l_constructions.Build(l_whileActive);
            // 1 + 0.3, compared to three decimals.
            Assert.Equal(1.3f, p_read(l_whileActive), 3);

            p_effect.Remove(l_scene, God);
            object l_afterRemove = p_newBuilding();
            l_constructions.Build(l_afterRemove);
            // The building made while the effect was active returns to 1, so Remove also detaches
            // from buildings built after Apply.
            Assert.Equal(1f, p_read(l_whileActive), 3);
            Assert.Equal(1f, p_read(l_afterRemove), 3);
        }

        /// <summary>
        /// HusbandryObjectManager implements IProductionBuildingManager, yet neither the existing
        /// husbandry nor the one built after Apply may gain the production modifier.
        /// </summary>
        [Fact]
        public void ProductionWorkEfficiency_SkipsHusbandryObjects()
        {
            HusbandryObjectManager l_existing = new HusbandryObjectManager();
            HusbandryObjectManager l_builtLater = new HusbandryObjectManager();
            ISceneContainer l_scene = Built(out ConstructionSceneManager l_constructions, l_existing);

            Effect<ProductionWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3").Apply(l_scene, God);
            l_constructions.Build(l_builtLater);

            Assert.Equal(1f, l_existing.EfficiencyController.Efficiency);
            Assert.Equal(1f, l_builtLater.EfficiencyController.Efficiency);
        }

        [Fact]
        public void ModifiersOfSeveralEffects_AddUp()
        {
            FarmshedObjectManager l_farmshed = new FarmshedObjectManager();
            ISceneContainer l_scene = Built(out _, l_farmshed);

            Effect<AgricultureWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.3").Apply(l_scene, God);
            Effect<AgricultureWorkEfficiencyModifierRitualEffect>("_efficiencyModifier", "0.2").Apply(l_scene, God);

            // The modifiers add: 1 + 0.3 + 0.2 = 1.5, not 1.3 × 1.2.
            Assert.Equal(1.5f, l_farmshed.EfficiencyController.Efficiency, 3);
        }

        [Fact]
        public void CropsGrowMultipliers_AreKeptPerGod()
        {
            AgricultureSceneManager l_agriculture = new AgricultureSceneManager();
            ISceneContainer l_scene = Scene(l_agriculture);
            GodDefinitionSO l_otherGod = new GodDefinitionSO();
            IRitualEffect l_first = Effect<CropsGrowMultiplierRitualEffect>("_multiplier", "1.5", "_labelLocalizedText");

            l_first.Apply(l_scene, God);
            l_first.Apply(l_scene, God);
            Effect<CropsGrowMultiplierRitualEffect>("_multiplier", "2", "_labelLocalizedText").Apply(l_scene, l_otherGod);
            // The result is 1.5 × 2 = 3 rather than 1.5 × 1.5 × 2, so a second Apply under the
            // same god replaces its multiplier instead of adding one.
            Assert.Equal(3f, l_agriculture.GrowMultiplier, 3);

            l_first.Remove(l_scene, God);
            // Removing under the first god leaves only the other god's 2.
            Assert.Equal(2f, l_agriculture.GrowMultiplier, 3);
        }

        [Fact]
        public void FlatAndPercentageModifiers_AddThenMultiply()
        {
            StatisticsObjectManager l_statistics = Statistics();
            ISceneContainer l_scene = Scene(l_statistics);

            Effect<PlayerDamageModifierRitualEffect>("_modifier", "{\"_value\":5}", "_labelLocalizedText").Apply(l_scene, God);
            Effect<PlayerDamageModifierRitualEffect>("_modifier", "{\"_value\":0.5,\"_isPercentage\":true}", "_labelLocalizedText").Apply(l_scene, God);

            // This fits a damage base of 10: flat first, (10 + 5) × (1 + 0.5) = 22.5. A percentage
            // of the base alone would give 20.
            Assert.Equal(22.5f, Read(l_statistics, 196634), 3);
        }

        [Fact]
        public void UnknownStatistic_Throws()
        {
            ISceneContainer l_scene = Scene(new StatisticsObjectManager(new Dictionary<UintID, float>()));

            // The statistics are empty, so the lookup inside Apply fails on the dictionary
            // indexer.
            Assert.Throws<KeyNotFoundException>(() => Effect<PlayerDamageModifierRitualEffect>("_modifier", "{\"_value\":5}", "_labelLocalizedText").Apply(l_scene, God));
        }
    }
}
