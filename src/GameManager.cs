/*
 * Game-wide controller that loads saved currency on start, spawns the player's equipped sword and
 * the background auto-flipping swords, and writes progress back to PlayerPrefs when the app
 * pauses, loses focus or quits. Awake counts launches, and Start then uses that count to grant
 * milestone cosmetics, so Awake must run first. Money is stored per skin under a MONEY_ key with
 * the skin name appended, and each save or load loop uses the key of whichever skin the skins
 * manager reports as selected. It also receives in-app purchase callbacks, credits diamonds or
 * removes ads, and refreshes the HUD.
 */
using System;
using UnityEngine.Purchasing;
using Tapjoy;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
public class GameManager : MonoBehaviour, IPurchaseDelegate {
    bool isGameOn = false;
    /// <summary>
    /// Currency of the selected skin; loaded in Start from that skin's key and saved back as a
    /// string on pause, focus loss and quit.
    /// </summary>
    public double Money;
    public int diamonds;
    public WoodColliderScript woodCollider;
    public OutOfBoundsColliderScript outOfBoundColliderLeft;
    public OutOfBoundsColliderScript outOfBoundColliderRight;
    public OutOfBoundsColliderScript outOfBoundColliderTop;
    public OutOfBoundsColliderScript outOfBoundColliderBottom;
    public UIManager uiManager;
    public BackgroundManager backgroundManager;
    public GroundManager groundManager;
    public SkinsManager skinsManager;
    public ShopManager shopManager;
    public InputManager inputManager;
    public TutorialManagerScript tutorialManager;
    public LanguageManager languageManager;
    public RollManager rollManager;
    public PrestigeManager prestigeManager;
    public ArcadeKnifeGenerationScript knifeGenerateScript;
    public RollingWoodScript rollingWoodScript;
    public SkinPanelScript skinPanelScript;
    public bool isTurnOn = false;
    [SerializeField]
    public ParticleSystem particleSystemOnWoodStuckIn;
    [SerializeField]
    public ParticleSystem particleSystemAutoFlipOnWoodStuckIn;
    public double swordFlipReward;
    public int swordNumber;
    public Color autoFlipSwordColor;
    public Color perFlipFontColorAutoFlip;
    public Color fontColorYellow;
    public Color perfectFlipParticleColour, perfectFlipFontColor;
    public Color TrajectoryNormalColor, TrajectoryDarkerColor;
    public bool checkPlayerCollision;
    public bool isAutoFlipVisible = true;
    public Color[] particleEffectColors;
    [Header("Scaling Size of each Sword at Spawn")]
    public float[] swordScaleSize;
    [Header("Reset position of each Sword")]
    public float[] swordResetPosition;
    [Header("Sword Max Stuck In Position")]
    public float[] swordMaxStuckInPosition;
    public bool changeSword;
    public bool everyThingDouble;
    public bool canEverythingDouble;
    public bool collectDouble;
    public bool isIPAD, isIphoneX;
    public bool alwaysPerfect;
    /// <summary>
    /// Read by ground item 10's progress text; this class keeps it only in memory and never saves
    /// it.
    /// </summary>
    public int perfectFlipInARow;
    public int failedFlipInARow;
    public int throwOfTheBoundInARow;
    public bool home_pressed;
    public Texture2D StampTex;
    public bool bonusShoot;
    public Action<float> onBannerDisplayed;
    public Action onInterstitialComplete;
    public Action<bool> onRewardedVideoComplete;
    public bool rollingWoodMode;
    public int arcadeKnifeStuckCount;
    public Tab currentTab;
    /// <summary>
    /// Fixed x slots for background auto-flip swords, indexed by shop sword index; the spawn code
    /// copies them into a variable named randomX, but nothing is randomised.
    /// </summary>
    public float[] autoFlippingSwordXPositions;
    /// <summary>
    /// Set by OnInitializeSuccess once the store reports it is ready.
    /// </summary>
    public bool isIAPInitialized = false;
    void Awake() {
        // Registers this object to receive the IPurchaseDelegate callbacks defined at the bottom
        // of the class.
        VoodooSauce.RegisterPurchaseDelegate(this);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Incremented on every Awake, so on a first launch the stored count becomes 1. Start's
        // milestone checks and OnApplicationQuit's analytics both read the count after this
        // increment.
        PlayerPrefs.SetInt(Constants.GAMES_COUNT, PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) + 1);
        CommonMethods.SetFirstLaunchDefaults(this);
    }
    public void Start() {
        VoodooSauce.OnGameStarted();

        Debug.Log("System Language is " + Application.systemLanguage);

        if (Convert.ToDouble(PlayerPrefs.GetString(Constants.MONEY + "_" + skinsManager.skinsNameList[0],"0")) == 0)
        {

            PlayerPrefs.SetString(Constants.MONEY + "_" + skinsManager.skinsNameList[0], PlayerPrefs.GetString(Constants.MONEY,"0"));
            PlayerPrefs.SetString(Constants.MONEY, "0");

        }

        // Carries an owned "FISH" item over to "SWORD FISH" and copies its level, defaulting to 1.
        // Setting the SWORD FISH purchased flag stops this from running again.
        if (PlayerPrefs.GetInt("FISH" + Constants.IS_PURCHASED, 0) == 1 && PlayerPrefs.GetInt("SWORD FISH" + Constants.IS_PURCHASED, 0) == 0)
        {

            PlayerPrefs.SetInt("SWORD FISH" + Constants.IS_PURCHASED, 1);
            PlayerPrefs.SetInt("SWORD FISH" + Constants.SWORD_LEVEL, PlayerPrefs.GetInt("FISH" + Constants.SWORD_LEVEL, 1));
        }
        
        // If several skins report selected, the last one in list order wins. If none does, Money
        // keeps its inspector value.
        for (int a = 0; a < skinsManager.skinsNameList.Length; a++)
        {

            if (skinsManager.isSkinSelected(a))
                Money = Convert.ToDouble(PlayerPrefs.GetString(Constants.MONEY + "_" +skinsManager.skinsNameList[a], "0"));
    
        }


        // A new player starts with 5. Writing the value back right away makes sure the key exists
        // for later reads.
        diamonds = PlayerPrefs.GetInt(Constants.DIAMONDS, 5);
        PlayerPrefs.SetInt(Constants.DIAMONDS, diamonds);
        uiManager.setDiamondsHUD(diamonds);
        Debug.Log("Selected Skin : "+skinsManager.getSelectedSkin());
        uiManager.setMoneyHUD(Money);
        // The player sword spawns first, then the auto-flip swords. isAutoFlipVisible is loaded
        // between the two from its saved flag and defaults to visible.
        spawnSword();
        isAutoFlipVisible = PlayerPrefs.GetInt(Constants.AUTO_FLIP_VISIBLE, 1) == 1 ? true : false;
        spawnAutoFlipSwords();
        // The banner shows only while the remove-ads flag is unset; OnPurchaseComplete hides it
        // after a remove-ads purchase.
        if (PlayerPrefs.GetInt(Constants.REMOVE_ADS, 0) == 0) {
            VoodooSauce.ShowBanner(onBannerDisplayed);
        }

        // Each milestone compares with ==, so it fires only on the launch whose count equals
        // exactly 5, 10, 50, 200, 500 or 2000. The IS_PURCHASED check stops an item being granted
        // twice. For example, the fifth launch unlocks background index 4 and calls
        // playItemUnlocked.
        if (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) == 200 && PlayerPrefs.GetInt(backgroundManager.backgroundNameList[2] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(backgroundManager.backgroundNameList[2] + Constants.IS_PURCHASED, 1);
            uiManager.playItemUnlocked();
        }

        if (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) == 2000 && PlayerPrefs.GetInt(groundManager.groundNameList[1] + Constants.GROUND  + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(groundManager.groundNameList[1] + Constants.GROUND + Constants.IS_PURCHASED, 1);
            uiManager.playItemUnlocked();
        }

        if (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) == 50 && PlayerPrefs.GetInt(backgroundManager.backgroundNameList[3] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(backgroundManager.backgroundNameList[3] + Constants.IS_PURCHASED, 1);
            uiManager.playItemUnlocked();
        }

        if (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) == 10 && PlayerPrefs.GetInt(groundManager.groundNameList[4] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(groundManager.groundNameList[4] + Constants.GROUND + Constants.IS_PURCHASED, 1);
            uiManager.playItemUnlocked();
        }

        if (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) == 5 && PlayerPrefs.GetInt(backgroundManager.backgroundNameList[4] + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(backgroundManager.backgroundNameList[4] + Constants.IS_PURCHASED, 1);
            uiManager.playItemUnlocked();
        }

        if (PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0) == 500 && PlayerPrefs.GetInt(groundManager.groundNameList[9] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0)
        {
            PlayerPrefs.SetInt(groundManager.groundNameList[9] + Constants.GROUND + Constants.IS_PURCHASED, 1);
            uiManager.playItemUnlocked();
        }
        currentTab = Tab.FLIPPERS;
    }
    private void Update() {
    }
    void StartGame() {
        isGameOn = true;
    }
    void ResumeGame() {
        isGameOn = true;

    }

    void GameOver() {

        isGameOn = false;
    }

    void OnApplicationPause(bool pause)
    {
        
        // A pause saves only the selected skin's money. Diamonds and quit time are saved by
        // OnApplicationFocus and OnApplicationQuit.
        if (pause)
        {
            Debug.Log("Application is going to Pause.");
            for (int a = 0; a < skinsManager.skinsNameList.Length; a++)
            {

                if (skinsManager.isSkinSelected(a))
                    PlayerPrefs.SetString(Constants.MONEY + "_" + skinsManager.skinsNameList[a], "" + Money);

            }
            // home_pressed turns the next pause into a quit. It is cleared first so it acts only
            // once.
            if (home_pressed) {
                home_pressed = false;
                Application.Quit();
            }
        }
        else
        {
            Debug.Log("Application is going to resume.");
        }
    }
    public void DestroySword()
    {

        // Removes every Player in the scene. Destroy takes effect at the end of the frame, so the
        // objects still exist until then.
        Player[] gosd = FindObjectsOfType<Player>() as Player[];

        for (int i = 0; i < gosd.Length; i++)
        {
            if (gosd[i] != null)
                Destroy(gosd[i].gameObject);
        }

    }
    public void spawnSword()
    {

        // Clears any existing player sword so that re-spawning after an equip change leaves only
        // the new one. Because Destroy is deferred, the old objects remain for the rest of this
        // frame.
        Player[] gosd = FindObjectsOfType<Player>() as Player[];

        for (int i = 0; i < gosd.Length; i++)
        {
            if (gosd[i] != null)
                Destroy(gosd[i].gameObject);
        }


        // Each equipped sword is instantiated. If more than one were equipped, swordFlipReward and
        // swordNumber would end up describing the last one.
        for (int i = 0; i < shopManager.SwordNameArray.Length; i++)
        {
            if (shopManager.isSwordEquipped(i))
            {
                GameObject swordFlip = Instantiate(shopManager.SwordPrefabs[i]) as GameObject;
                swordFlip.transform.localScale = new Vector3(swordScaleSize[i], swordScaleSize[i], swordScaleSize[i]);
                // Every sword starts rotated -134 degrees about Z, at x 0, at the height given by
                // swordResetPosition.
                swordFlip.transform.localEulerAngles = new Vector3(0, 0, -134f);
                swordFlip.transform.localPosition = new Vector3(0, swordResetPosition[i], 0);
           
                // The player's copy must not run the auto-flip behaviour, so that component is
                // stripped. The auto-flip spawners do the reverse and strip Player.
                if (swordFlip.GetComponent<AutoFlipScript>() != null)
                {
                    Destroy(swordFlip.GetComponent<AutoFlipScript>());
                }
                swordFlipReward = shopManager.SwordFlipReward[i];
                swordNumber = i;
                // The tutorial is allowed only while the first shop sword, index 0, is equipped.
                if (swordNumber == 0)
                {
                    inputManager.tutorialAllowed = true;
                }
                else
                {
                    inputManager.tutorialAllowed = false;
                }
                // Iterating a Transform visits only its direct children, so deeper colliders are
                // not made triggers.
                foreach (Transform child in swordFlip.transform)
                {
                    if (child.GetComponent<Collider2D>()) {
                        child.GetComponent<Collider2D>().isTrigger = true;
                    }
                }

            }
        }


    }
    public void spawnAutoFlipSwords()
    {
        for (int i = 0; i < shopManager.SwordNameArray.Length; i++)
        {
            // A sword needs both the auto-flip capability and its on switch. spawnAutoFlipSowrd
            // below checks only isSwordPurchased.
            if (shopManager.isSwordAutoFlip(i) && shopManager.isSwordAutoFlipOn(i))
            {
                // Background copy: removing Player keeps input from driving it. It sits at z 1 and
                // scale 0.35, at its fixed x slot.
                GameObject swordFlip = Instantiate(shopManager.SwordPrefabs[i]) as GameObject;
                if (swordFlip.GetComponent<Player>()) {
                    Destroy(swordFlip.GetComponent<Player>());
                }
                float randomX = autoFlippingSwordXPositions[i];
                swordFlip.transform.localPosition = new Vector3(randomX, swordResetPosition[i], 1.0f);
                swordFlip.transform.localEulerAngles = new Vector3(0, 0, -134f);
                swordFlip.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
                if (swordFlip.GetComponent<AutoFlipScript>() != null)
                {
                    swordFlip.GetComponent<AutoFlipScript>().swordNumber = i;
                    swordFlip.GetComponent<AutoFlipScript>().xPosition = randomX;
                }
                // Each sprite is drawn two sorting orders lower and tinted 75% grey, so background
                // swords appear behind and darker than the player's sword.
                SpriteRenderer[] renderers = swordFlip.GetComponentsInChildren<SpriteRenderer>();
                for (int j = 0; j < renderers.Length; j++)
                {
                    renderers[j].sortingOrder = renderers[j].sortingOrder - 2;
                    renderers[j].color = new Color(0.75f, 0.75f, 0.75f, 1);
                }

                // Children whose name contains "Shadow" are removed. Destroy is deferred, so the
                // child indices stay valid while this loop runs.
                for (int j = 0; j < swordFlip.transform.childCount; j++)
                {
                    if ((swordFlip.transform.GetChild(j).name).Contains("Shadow"))
                    {
                        Destroy(swordFlip.transform.GetChild(j).gameObject);

                    }
                }
                // All colliders, including nested ones, move to layer 12.
                Collider2D[] colliders = swordFlip.GetComponentsInChildren<Collider2D>();
                for (int j = 0; j < colliders.Length; j++)
                {
                    colliders[j].gameObject.layer = 12;
                }
            }
        }
        // Prestige items set AutoFlipScript.swordNumber to their prestige index, which shares
        // numbering with shop indices; destroyAutoFlipSword(n) tells them apart by isPrestige.
        for(int i = 0; i < prestigeManager.ItemNameArray.Length; i++)
        {
            // Prestige items spawn whenever their purchased flag is 1, with no on/off switch. They
            // use scale 0.5 and positions from the prestige manager's arrays.
            if(PlayerPrefs.GetInt(prestigeManager.ItemNameArray[i] + Constants.IS_PURCHASED, 0) == 1)
            {
                GameObject swordFlip = Instantiate(prestigeManager.PrestigeItemPrefabs[i]) as GameObject;
                if (swordFlip.GetComponent<Player>())
                {
                    Destroy(swordFlip.GetComponent<Player>());
                }
                float randomX = prestigeManager.prestigeSwordXPositions[i];
                swordFlip.transform.localPosition = new Vector3(randomX, prestigeManager.prestigeSwordResetPosition[i], 1.0f);
                swordFlip.transform.localEulerAngles = new Vector3(0, 0, -134f);
                swordFlip.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                if (swordFlip.GetComponent<AutoFlipScript>() != null)
                {
                    swordFlip.GetComponent<AutoFlipScript>().swordNumber = i;
                    swordFlip.GetComponent<AutoFlipScript>().xPosition = randomX;
                }
                SpriteRenderer[] renderers = swordFlip.GetComponentsInChildren<SpriteRenderer>();
                for (int j = 0; j < renderers.Length; j++)
                {
                    renderers[j].sortingOrder = renderers[j].sortingOrder - 2;
                    renderers[j].color = new Color(0.75f, 0.75f, 0.75f, 1);
                }

                for (int j = 0; j < swordFlip.transform.childCount; j++)
                {
                    if ((swordFlip.transform.GetChild(j).name).Contains("Shadow"))
                    {
                        Destroy(swordFlip.transform.GetChild(j).gameObject);

                    }
                }
                Collider2D[] colliders = swordFlip.GetComponentsInChildren<Collider2D>();
                for (int j = 0; j < colliders.Length; j++)
                {
                    colliders[j].gameObject.layer = 12;
                }
            }
        }

    }
    /// <summary>
    /// Spawns one background copy of the given shop sword with the same setup as the loop above.
    /// The three-argument Color has alpha 1, the same as the other tint.
    /// </summary>
    public void spawnAutoFlipSowrd(int number)
    {
        if (shopManager.isSwordPurchased(number)) {
            GameObject swordFlip = Instantiate(shopManager.SwordPrefabs[number]) as GameObject;
            if (swordFlip.GetComponent<Player>())
            {
                Destroy(swordFlip.GetComponent<Player>());
            }
            float randomX = autoFlippingSwordXPositions[number];
            swordFlip.transform.localPosition = new Vector3(randomX, swordResetPosition[number], 1.0f);
            swordFlip.transform.localEulerAngles = new Vector3(0, 0, -134f);
            swordFlip.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
            if (swordFlip.GetComponent<AutoFlipScript>() != null)
            {
                swordFlip.GetComponent<AutoFlipScript>().swordNumber = number;
                swordFlip.GetComponent<AutoFlipScript>().xPosition = randomX;
            }
            SpriteRenderer[] renderers = swordFlip.GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0; j < renderers.Length; j++)
            {
                renderers[j].sortingOrder = renderers[j].sortingOrder - 2;
                renderers[j].color = new Color(0.75f, 0.75f, 0.75f);
            }

            for (int j = 0; j < swordFlip.transform.childCount; j++)
            {
                if ((swordFlip.transform.GetChild(j).name).Contains("Shadow"))
                {
                    Destroy(swordFlip.transform.GetChild(j).gameObject);

                }
            }
            Collider2D[] colliders = swordFlip.GetComponentsInChildren<Collider2D>();
            for (int j = 0; j < colliders.Length; j++)
            {
                colliders[j].gameObject.layer = 12;
            }
        }
    }
    /// <summary>
    /// Removes every shop auto-flip copy with the given index, not just the first match.
    /// </summary>
    public void destroyAutoFlipSword(int number)
    {

        AutoFlipScript[] gosd = FindObjectsOfType<AutoFlipScript>() as AutoFlipScript[];

        for (int i = 0; i < gosd.Length; i++)
        {
            if (gosd[i] != null && gosd[i].swordNumber == number && !gosd[i].isPrestige)
                Destroy(gosd[i].gameObject);
        }

    }
    /// <summary>
    /// Draws between -2.5 and 2.5 and redraws while the value lies in the open band from -0.3 to
    /// 0.3. For example, 0.1 is redrawn and -1.7 is returned; about 12% of draws fall in the band.
    /// </summary>
    float getRandomFloat(float min, float max)
    {

        float random = UnityEngine.Random.Range(-2.5f, 2.5f);
        if (random < 0.3 && random > -0.3)
        {
            return getRandomFloat(min, max);
        }
        return random;
    }
    public Color getParticleEffectColor(int number) {

        // number must be a valid index into particleEffectColors, or this throws.
        Color color = particleEffectColors[number];

        return color;
    }
    public void sendGamesPlayedEvent(int gameCount) {
        // The event name is built from the count; for example, 10 gives "10_games_played".
        VoodooSauce.TrackCustomEvent(gameCount + "_games_played");
    }
    public void sendKnifeUnlockEvent(int knife) {
        Debug.Log(knife + "_knifes_unlocked");
        VoodooSauce.TrackCustomEvent(knife + "_knifes_unlocked");
    }
    void OnApplicationFocus(bool focus)
    {
        Debug.Log("Focus : " + focus);
        // On focus loss this saves the selected skin's money and a DateTime.Now quit time, plus
        // diamonds and the auto-flip visibility flag. The time is stored in the current culture's
        // default date format.
        if (!focus)
        {
            for (int a = 0; a < skinsManager.skinsNameList.Length; a++)
            {

                if (skinsManager.isSkinSelected(a)) {
                    PlayerPrefs.SetString(Constants.MONEY + "_" + skinsManager.skinsNameList[a], "" + Money);
                    DateTime now = DateTime.Now;
                    PlayerPrefs.SetString(Constants.QUIT_TIME + "_" + skinsManager.skinsNameList[a], "" + now);
                }
            }
            PlayerPrefs.SetInt(Constants.DIAMONDS, diamonds);
            PlayerPrefs.SetInt(Constants.AUTO_FLIP_VISIBLE, isAutoFlipVisible ? 1 : 0);

        }
    }
    void OnApplicationQuit()
    {
        Debug.Log("Application is going to Quit.");
        for (int a = 0; a < skinsManager.skinsNameList.Length; a++)
        {

            if (skinsManager.isSkinSelected(a)) {
                PlayerPrefs.SetString(Constants.MONEY + "_" + skinsManager.skinsNameList[a], "" + Money);
                DateTime now = DateTime.Now;
                PlayerPrefs.SetString(Constants.QUIT_TIME + "_" + skinsManager.skinsNameList[a], "" + now);
            }

        }
        PlayerPrefs.SetInt(Constants.DIAMONDS, diamonds);
        PlayerPrefs.SetInt(Constants.AUTO_FLIP_VISIBLE, isAutoFlipVisible ? 1 : 0);
        // Reads the launch count incremented in Awake; the analytics event is sent only at 2, 10,
        // 100 and 1000.
        int count = PlayerPrefs.GetInt(Constants.GAMES_COUNT, 0);
        if (count == 2 || count == 10 || count == 100 || count == 1000)
        {
            sendGamesPlayedEvent(count);
            Debug.Log("Sending GameCount : " + count);
        }
        else {
            Debug.Log("GameCount : " + count);
        }
    }

    public void OnInitializeFailure(InitializationFailureReason reason)
    {
        Debug.Log("IAP intialize failure : " + reason);
    }

    public void OnPurchaseComplete(string productId)
    {
        Debug.Log("Purchase Completed : " + productId);
        // Remove-ads applies once: the flag is set and the banner hidden only while the flag is
        // still 0.
        if (productId.Equals("if_remove_ads"))
        {
            if (PlayerPrefs.GetInt(Constants.REMOVE_ADS, 0) == 0) {
                PlayerPrefs.SetInt(Constants.REMOVE_ADS, 1);
                VoodooSauce.HideBanner();
            }
        }
        else if (productId.Equals("20_diamonds"))
        {
            diamonds = diamonds + 20;

        }
        else if (productId.Equals("60_diamonds"))
        {
            diamonds = diamonds + 60;

        }
        else if (productId.Equals("150_diamonds"))
        {
            diamonds = diamonds + 150;

        }
        else if (productId.Equals("320_diamonds"))
        {
            diamonds = diamonds + 320;

        }
        else if (productId.Equals("600_diamonds"))
        {
            diamonds = diamonds + 600;
        }
        else if (productId.Equals("900_diamonds"))
        {
            diamonds = diamonds + 900;

        }
        else if (productId.Equals("2000_diamonds"))
        {
            diamonds = diamonds + 2000;


        }
        // Saved right away rather than waiting for the next focus-loss or quit save.
        PlayerPrefs.SetInt(Constants.DIAMONDS, diamonds);
        uiManager.setDiamondsHUD(diamonds);
    }

    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase Failure : " + productId + ", Reason : " + reason);

    }

    /// <summary>
    /// Removes every background auto-flip sword, prestige items included.
    /// </summary>
    public void DestroyAutoFlipSwords()
    {
        AutoFlipScript[] gosd = FindObjectsOfType<AutoFlipScript>() as AutoFlipScript[];

        for (int i = 0; i < gosd.Length; i++)
        {
            if (gosd[i] != null)
                Destroy(gosd[i].gameObject);
        }
    }
    public void OnInitializeSuccess() {
        isIAPInitialized = true;
        // Reruns Start on each DiamondPurchaseScript found, so they can refresh now that the store
        // is ready. FindObjectsOfType returns only active objects.
        DiamondPurchaseScript[] profiles = FindObjectsOfType<DiamondPurchaseScript>() as DiamondPurchaseScript[];
        for (int i = 0; i < profiles.Length; i++)
        {
            profiles[i].Start();
        }
    }
}
