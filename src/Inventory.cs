using System;
using UnityEngine;

/// <summary>
/// The player's currencies, kept in PlayerPrefs under their type names. Until one is first set, its
/// amount is the first-run amount from SettingsContainer.
/// </summary>
public static class Inventory
{
    public enum CurrencyTypes
    {
        Invalid,
        Coins,
        FishFood,
        FishFood_Max,
        EggEXP,
        EggEXP_Max,
        CurrentScore,
        HiScore
    }

    public static class Currencies
    {
        /// <summary>
        /// Raised on every change with the type, the new amount and the old amount.
        /// </summary>
        public static event Action<CurrencyTypes, int, int> AmountChangedEvent;

        public static int Get(CurrencyTypes type)
        {
            return PlayerPrefs.GetInt(type.ToString(), SettingsContainer.Get.startingCurrencies[(int)type]);
        }

        public static void Set(CurrencyTypes type, int amount)
        {
            int oldAmount = Get(type);
            PlayerPrefs.SetInt(type.ToString(), amount);
            PlayerPrefs.Save();

            if (AmountChangedEvent != null)
            {
                AmountChangedEvent(type, amount, oldAmount);
            }
        }

        public static void Add(CurrencyTypes type, int amount)
        {
            Set(type, Get(type) + amount);
        }

        /// <summary>
        /// Returns false, and changes nothing, when there is less than the amount.
        /// </summary>
        public static bool Subtract(CurrencyTypes type, int amount)
        {
            if (Get(type) < amount)
            {
                return false;
            }

            Set(type, Get(type) - amount);
            return true;
        }
    }
}
