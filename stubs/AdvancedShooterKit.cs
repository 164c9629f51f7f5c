// Stand-in for the Advanced Shooter Kit asset: the player's weapons, health and HUD, with only the members the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace AdvancedShooterKit
{
    public class WeaponsManager : MonoBehaviour
    {
        public string[] weapons;
        public int[] shots;
        public int current;
        bool triggered;

        // one shot of the weapon in hand each pull of the trigger
        public void WeaponFire()
        {
            if (!triggered) shots[current]++;
            triggered = true;
        }

        public void WeaponReset() => triggered = false;

        public void SelectNextWeapon() => current = (current + 1) % weapons.Length;
    }

    public class Health : MonoBehaviour
    {
        public int maxHealth = 100;
        public int health = 100;

        public void returnLive() => health = maxHealth;
    }

    public class HudElements : MonoBehaviour
    {
        public static HudElements Instance { get; private set; }
        public Text mission, price, alertPrice, life;
        public GameObject result;

        void Awake() => Instance = this;

        public void UpdateMission(int map) => mission.text = "MISSION " + (map + 1);
        public void UpdatePrice(int coin) => price.text = "COIN " + coin;
        public void UpdateAlertPrice(int alert) => alertPrice.text = "SAVE ME " + alert;
        public void hideResult() => result.SetActive(false);
        public void returnLive() => life.text = "LIFE 100%";
    }
}
