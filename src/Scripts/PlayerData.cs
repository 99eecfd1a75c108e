/*
 * Keeps the player's health, energy, fulness, oxygen and water values and mirrors them onto
 * StatBar UI bars. UpdateStats applies one step of regeneration or drain per call, turns any
 * negative stat into health damage, and then clamps every value to its range. The Change methods
 * apply outside amounts in the same way, and ChangeHealth triggers a red or green effect and can
 * call PlayerController.Death. Per-step amounts are derived from Time.fixedDeltaTime, so the
 * per-second rates hold only when UpdateStats is called once per fixed step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public class PlayerData : MonoBehaviour
{
    public HistoryState historyState = HistoryState.Born;
    public UnderwaterCamera underwaterCamera;
    public Animator redEffectAnimator;

    public int LevelCurrent;
    public int LevelEnded;
    public int LevelMax;

    public int Score;
    public int Star;

    public GameMode gameMode;
    public GameState gameState;

    public bool useEnergy = true;
    private float energyRegenStore;
    public float energyRegenPerSecond = 2;

    public bool useFulness = true;
    private float fulnessRegenStore;
    public float fulnessRegenPerSecond = -0.2f;
    public float hungryModifier = 0.3f;
    public string hungryText = "I am hungry";
    public float hungryTime = 20f;
    public float hungryTimer;

    public bool useOxygen = true;
    private float oxygenUnderRegenStore;
    public float oxygenUnderRegenPerSecond = -3;

    private float oxygenOverRegenStore;
    public float oxygenOverRegenPerSecond = 11;

    public bool useWater = true;
    private float waterRegenStore;
    public float waterRegenPerSecond = -0.2f;

    /// <summary>
    /// The per-step amount is per-second rate × fixedDeltaTime, for example 2 × 0.02 = 0.04. It is
    /// cached the first time it is nonzero, so later edits to energyRegenPerSecond or
    /// fixedDeltaTime are not picked up. The four properties below follow the same rule.
    /// </summary>
    private float energyRegenModifier
    {
        get
        {
            if (energyRegenStore == 0)
            {
                energyRegenStore = energyRegenPerSecond * Time.fixedDeltaTime;
            }

            return energyRegenStore;
        }

    }
    private float fulnessRegenModifier
    {
        get
        {
            if (fulnessRegenStore == 0)
            {
                fulnessRegenStore = fulnessRegenPerSecond * Time.fixedDeltaTime;
            }

            return fulnessRegenStore;
        }

    }
    private float oxygenUnderRegenModifier
    {
        get
        {
            if (oxygenUnderRegenStore == 0)
            {
                oxygenUnderRegenStore = oxygenUnderRegenPerSecond * Time.fixedDeltaTime;
            }

            return oxygenUnderRegenStore;
        }

    }
    private float oxygenOverRegenModifier
    {
        get
        {
            if (oxygenOverRegenStore == 0)
            {
                oxygenOverRegenStore = oxygenOverRegenPerSecond * Time.fixedDeltaTime;
            }

            return oxygenOverRegenStore;
        }

    }
    private float waterRegenModifier
    {
        get
        {
            if (waterRegenStore == 0)
            {
                waterRegenStore = waterRegenPerSecond * Time.fixedDeltaTime;
            }

            return waterRegenStore;
        }

    }

    public float healthMax;
    public float healthCurrent;
    public float energyMax;
    public float energyCurrent;
    public float fulnessMax;
    public float fulnessCurrent;
    public float oxygenMax;
    public float oxygenCurrent;
    public float waterMax;
    public float waterCurrent;

    public StatBar barHealth;
    public StatBar barHealthE;
    public StatBar barEnergy;
    public StatBar barEnergyE;
    public StatBar barFulness;
    public StatBar barFulnessE;
    public StatBar barOxygen;
    public StatBar barWater;
    public GameObject goBarOxygen;

    public GameObject FadeRed;
    public GameObject FadeRedOO;
    public List<int> counterKilled;
    public List<int> counterGathered;

    PlayerController playerController;

    void Awake()
    {
        // Makes one zeroed counter slot for each name in BotType, and another for each name in
        // ItemType.
        int[] arr = new int[System.Enum.GetNames(typeof(BotType)).Length];

        counterKilled = arr.ToList();

        arr = new int[System.Enum.GetNames(typeof(ItemType)).Length];
        counterGathered = arr.ToList();

        // The current values start at their maximums, and they must be set before the bars are
        // filled from them.
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        fulnessCurrent = fulnessMax;
        oxygenCurrent = oxygenMax;
        waterCurrent = waterMax;

        barHealth.SetMax((int)healthMax);
        barHealth.SetCurrent((int)healthCurrent);

        barEnergy.SetMax((int)energyMax);
        barEnergy.SetCurrent((int)energyCurrent);

        barFulness.SetMax((int)fulnessMax);
        barFulness.SetCurrent((int)fulnessCurrent);

        barOxygen.SetMax((int)oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);

        // The water bar is optional. Every use of barWater checks it for null.
        if(barWater != null)
        {
            barWater.SetMax((int)waterMax);
            barWater.SetCurrent((int)waterCurrent);
        }

        playerController = FindObjectOfType<PlayerController>();
    }

    public void UpdateHistoryState()
    {

    }

    /// <summary>
    /// Health is clamped and checked for death first, then one step of each enabled stat is applied
    /// (only while gameState is Play), and then every stat is clamped. A stat below zero is applied
    /// as damage before its clamp. For example, fulness at 0 with a step of -0.004 becomes -0.004,
    /// costs 0.004 health, and is then clamped back to 0.
    /// </summary>
    public void UpdateStats()
    {
        UpdateHealth();
        if (gameState == GameState.Play)
        {
            if (useEnergy)
            {
                energyCurrent += energyRegenModifier;
            }
            if (useFulness)
            {
                fulnessCurrent += fulnessRegenModifier;
                if (fulnessCurrent < 0)
                {
                    ChangeHealth(fulnessCurrent);
                }
            }
            if (useOxygen)
            {
                // Oxygen drains while the underwater camera reports being under water and refills
                // otherwise.
                if (underwaterCamera.isUnder)
                {
                    oxygenCurrent += oxygenUnderRegenModifier;
                }
                else
                {
                    oxygenCurrent += oxygenOverRegenModifier;
                }

                if (oxygenCurrent < 0)
                {
                    ChangeHealth(oxygenCurrent);
                }
            }
            if (useWater)
            {
                waterCurrent += waterRegenModifier;
                if (waterCurrent < 0)
                {
                    ChangeHealth(waterCurrent);
                }
            }
        }

        UpdateEnergy();
        UpdateFulness();
        UpdateOxygen();
        UpdateWater();

    }


    public void UpdateHealth()
    {
        // Clamping keeps health within 0..healthMax before the bar is set.
        healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
        barHealth.SetCurrent((int)healthCurrent);
        // Death is only triggered when the game is not paused (timeScale > 0) and the controller
        // is active.
        if (healthCurrent <= 0 && Time.timeScale > 0 && playerController.isActive)
        {
            playerController.Death();
        }
    }

    public void UpdateEnergy()
    {
        energyCurrent = Mathf.Clamp(energyCurrent, 0, energyMax);
        barEnergy.SetCurrent((int)energyCurrent);
    }

    public void UpdateFulness()
    {
        fulnessCurrent = Mathf.Clamp(fulnessCurrent, 0, fulnessMax);
        // While fulness is below hungryModifier × fulnessMax (30 for a max of 100 at 0.3), the
        // timer counts down by fixedDeltaTime on each call. It starts at 0, so the first message
        // appears at once and then again every hungryTime seconds of calls. The timer is not reset
        // when fulness rises again.
        if (fulnessCurrent < (hungryModifier * fulnessMax))
        {
            hungryTimer -= Time.fixedDeltaTime;
            if (hungryTimer <= 0)
            {
                GameController.Instance.lootJournal.AddText(hungryText, true);
                hungryTimer = hungryTime;
            }
        }
        barFulness.SetCurrent((int)fulnessCurrent);
    }

    public void UpdateOxygen()
    {
        oxygenCurrent = Mathf.Clamp(oxygenCurrent, 0, oxygenMax);
        barOxygen.SetCurrent((int)oxygenCurrent);
    }

    public void UpdateWater()
    {
        waterCurrent = Mathf.Clamp(waterCurrent, 0, waterMax);
        if (barWater != null)
        {
            barWater.SetCurrent((int)waterCurrent);
        }
    }

    /// <summary>
    /// A zero amount triggers neither animation. Health changes ignore every use flag.
    /// </summary>
    public void ChangeHealth(float amount)
    {
        if (amount < 0)
        {
            redEffectAnimator.SetTrigger("AnimateRed");
        }
        else if (amount > 0)
        {
            redEffectAnimator.SetTrigger("AnimateGreen");
        }

        healthCurrent += amount;
        UpdateHealth();
    }

    public void ChangeEnergy(float amount)
    {
        if (useEnergy)
        {
            energyCurrent += amount;
            UpdateEnergy();
        }
    }

    /// <summary>
    /// Damage is done only when a negative change leaves fulness below zero, and it equals the
    /// whole amount, not the deficit. For example, fulness 5 with amount -8 becomes -3, costs 8
    /// health, and is then clamped to 0. ChangeOxygen and ChangeWater work the same way.
    /// </summary>
    public void ChangeFulness(float amount)
    {
        if (useFulness)
        {
            fulnessCurrent += amount;
            if (fulnessCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateFulness();
        }
    }

    public void ChangeOxygen(float amount)
    {
        if (useOxygen)
        {
            oxygenCurrent += amount;
            if (oxygenCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateOxygen();
        }
    }

    public void ChangeWater(float amount)
    {
        if (useWater)
        {
            waterCurrent += amount;
            if (waterCurrent < 0 && amount < 0)
            {
                ChangeHealth(amount);
            }
            UpdateWater();
        }
    }

    /// <summary>
    /// Health is applied first. Any damage caused later by negative fulness, oxygen or water goes
    /// through ChangeHealth again on its own.
    /// </summary>
    public void ChangeStats(float health, float energy, float fulness, float oxygen, float water)
    {
        ChangeHealth(health);
        ChangeEnergy(energy);
        ChangeFulness(fulness);
        ChangeOxygen(oxygen);
        ChangeWater(water);
    }
}
