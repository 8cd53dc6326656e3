using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fish tank behind the menus: its level, skins, treasure chest, eggs and the ad crab. The
/// level and the eggs are kept in PlayerPrefs; the chest fills with coins over time.
/// </summary>
public class FishTank : MonoBehaviour
{
    public static FishTank instance;

    public Collider2D adCrabCollider;
    public Camera cam;

    [SerializeField] private GameObject tank;
    [SerializeField] private GameObject adCrabInstruction;
    [SerializeField] private GameObject[] skins;
    // One chest for each tank level.
    [SerializeField] private GameObject[] chests;
    // The camera's place for each CameraPositions value.
    [SerializeField] private Vector3[] cameraPositions;
    // The eggs of a first run; saved eggs replace them.
    [SerializeField] private List<Egg> eggs = new List<Egg>();

    private int tankLevel;

    void Awake()
    {
        instance = this;
        tankLevel = PlayerPrefs.GetInt("TankLevel", 0);

        if (PlayerPrefs.HasKey("TankEggs"))
        {
            eggs.Clear();
            foreach (string egg in PlayerPrefs.GetString("TankEggs").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] values = egg.Split(',');
                eggs.Add(new Egg { eggRarity = (Egg.Rarity)int.Parse(values[0]), unlockTime = new DateTime(long.Parse(values[1])) });
            }
        }

        if (!PlayerPrefs.HasKey("ChestStartTime"))
        {
            PlayerPrefs.SetString("ChestStartTime", TimeValidator.Instance.GetRealTime().Ticks.ToString());
        }
    }

    /// <summary>
    /// Shows or hides the tank, with the skin being previewed, else the equipped one.
    /// </summary>
    public void Toggle(bool show)
    {
        tank.SetActive(show);

        int skin = FishTankUI.skinBeingPreviewed >= 0 ? FishTankUI.skinBeingPreviewed : PlayerPrefs.GetInt("ActiveFishTankSkin", -1);
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].SetActive(i == skin);
        }
    }

    /// <summary>
    /// True while the ad crab's instruction is showing.
    /// </summary>
    public bool IsAdCrabBlockingInput()
    {
        return adCrabInstruction.activeInHierarchy;
    }

    public int GetTankLevel()
    {
        return tankLevel;
    }

    public void LevelUp()
    {
        tankLevel++;
        SaveTank();
        FishTankUI.instance.RefreshUI();
    }

    public int GetCoinsPerMinute()
    {
        return SettingsContainer.Get.coinsPerMinute[tankLevel];
    }

    private int GetChestCoins()
    {
        TimeSpan filling = TimeValidator.Instance.GetRealTime() - new DateTime(long.Parse(PlayerPrefs.GetString("ChestStartTime")));
        return (int)(filling.TotalMinutes * GetCoinsPerMinute());
    }

    /// <summary>
    /// Shows the chest of this tank level and its coin count.
    /// </summary>
    public void UpdateActiveChest()
    {
        for (int i = 0; i < chests.Length; i++)
        {
            chests[i].SetActive(i == tankLevel);
        }

        FishTankUI.instance.UpdateChestUI(GetChestCoins(), SettingsContainer.Get.chestSizes[tankLevel]);
    }

    public bool IsChestFull()
    {
        return GetChestCoins() >= SettingsContainer.Get.chestSizes[tankLevel];
    }

    public int GetEggCount()
    {
        return eggs.Count;
    }

    public Egg GetEgg(int index)
    {
        return eggs[index];
    }

    public void RemoveEgg(Egg egg)
    {
        eggs.Remove(egg);
        SaveTank();
    }

    public void SaveTank()
    {
        PlayerPrefs.SetInt("TankLevel", tankLevel);
        PlayerPrefs.SetString("TankEggs", string.Join(";", eggs.ConvertAll(egg => (int)egg.eggRarity + "," + egg.unlockTime.Ticks)));
        PlayerPrefs.Save();
    }

    public void SetFishtankCamera(CameraPositions position)
    {
        cam.transform.localPosition = cameraPositions[(int)position];
    }
}
