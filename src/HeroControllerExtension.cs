/*
 * Tracks the hero's health as a plain number and reports it to listeners as a fraction of the
 * current maximum. It also forwards pickup, switch and landing signals as static events. Health
 * starts at half the level's table value, set in Awake and again by fuhuo, and OnEnable may double
 * it when the saved perk flag is set. Damage and health packs change healthLeft, keep it within
 * bounds, then raise NormalizedHealthLeft with healthLeft / totalHealth. The static events are
 * shared by every instance and fire only when a handler is attached.
 */
using UnityEngine;

public class HeroControllerExtension : MonoBehaviour
{
    public delegate void NormalizedHealth(float value);
    public static event NormalizedHealth NormalizedHealthLeft;
    public delegate void PickedUpPerson();
    public static event PickedUpPerson HasPickedUpPerson;
    public delegate void SwitchPerson();
    public static event SwitchPerson SwitchPersons;
    public delegate void LandingEffect();
    public static event LandingEffect OnLandingEffect;

    public float healthLeft;
    public float totalHealth;
    public GameObject miniGun;
    public GameObject miniGun2;
    public GameObject rocketLauncher;
    public GameObject[] flyParticles;
    public AudioSource metalSound;
    public float[] healthPerLevel;

    // Use this for initialization
    void Awake()
    {
        // Indexes healthPerLevel by the current level, so the array needs an entry for every
        // level; e.g. a table value of 200 gives 100 health.
        healthLeft = healthPerLevel[GameConstants.currentLevel]/2;
        totalHealth = healthLeft;
    }

    public void fuhuo()
    {
        healthLeft = healthPerLevel[GameConstants.currentLevel] / 2;
        totalHealth = healthLeft;
    }

    void OnEnable()
    {
        if(PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth,0) == 1 && totalHealth < healthPerLevel[GameConstants.currentLevel])
        {
            // Runs after Awake on the first enable, so the perk doubles the level value once; a
            // later re-enable doubles again only after fuhuo has reset it to half.
            healthLeft *= 2;
            totalHealth *= 2;
        }
    }

    public void ApplyDamage(float damage)
    {
        // Once the level has failed or completed, damage is ignored and neither the event nor the
        // sound fires.
        if (GameConstants.levelFailed || GameConstants.levelComplete)
            return;

        healthLeft -= damage;

        // Clamps at zero so listeners get a fraction no lower than 0; e.g. 30 health taking 50
        // damage reports 0.
        if(healthLeft < 0)
        {
            healthLeft = 0;
        }

        float val = normalizeHealth();
        if(NormalizedHealthLeft != null)
        {
            NormalizedHealthLeft(val);
        }

        metalSound.Play();
    }

    float normalizeHealth()
    {
        // Gives the fraction of the current maximum; e.g. 40 left of 100 gives 0.4.
        return healthLeft / totalHealth;
    }

    public void pickupAnimHandler()
    {
        // Clears the pickup animation flag on HeroCtrl before switching its animator.
        GetComponent<HeroCtrl>().SetPickUpAnimValue(false);
        GetComponent<HeroCtrl>().ChangeAnimator();
    }

    public void ShowWeaponary()
    {
        miniGun.SetActive(true);
        miniGun2.SetActive(true);
        rocketLauncher.SetActive(true);
    }

    public void HasPickedUp()
    {
        if(HasPickedUpPerson != null)
        {
            HasPickedUpPerson();
        }
    }

    public void SwitchPersonInHand()
    {
        if(SwitchPersons  != null)
        {
            SwitchPersons();
        }
    }

    public void SetFlyParticles(bool check)
    {
        for(int i = 0; i < flyParticles.Length; i++)
        {
            flyParticles[i].SetActive(check);
        }
    }

    public void AddHealth(float amount)
    {
        //full
        if(healthLeft+amount > totalHealth)
        {
            // Caps at the maximum; e.g. 90 of 100 plus a 25 pack ends at 100.
            healthLeft = totalHealth;
        }
        else
        {
            healthLeft += amount;
        }

        float val = normalizeHealth();
        if (NormalizedHealthLeft != null)
        {
            NormalizedHealthLeft(val);
        }
    }

    public void HandleLandingEffect()
    {
        if(OnLandingEffect != null)
        {
            OnLandingEffect();
        }
    }

    public void OnTriggerEnter(Collider colinfo)
    {
        if(colinfo.CompareTag("HealthPack"))
        {
            AddHealth(colinfo.GetComponent<ZeeHealthPackHandler>().amountToAdd);
            // Deactivates the pack after its amountToAdd is applied so the same trigger does not
            // heal again.
            colinfo.gameObject.SetActive(false);
        }
    }
}
