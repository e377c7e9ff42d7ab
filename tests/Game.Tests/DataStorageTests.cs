using PrivoVel.DataStorage;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataStorageTests
    {
        [Fact]
        public void A_saved_value_is_read_back_after_the_data_is_reloaded() => Isolated.Run(SavedValueSurvivesReload);

        private static void SavedValueSurvivesReload()
        {
            var coins = new DataStorage<int>("test_coins", 5);
            Assert.Equal(5, coins.Value);
            coins.Value = 42;
            EngineHost.Step(0.1f);
            // Losing the focus flushes the changed keys to Easy Save, as on a phone.
            EngineHost.SetFocus(false);
            Object.Destroy(DataManager.Instance.gameObject);
            EngineHost.Step(0.1f);
            Assert.Equal(42, coins.Value);
        }
    }
}
