/*
 * Scores sword flips when a flipped object lands on the wood. The player's sword and auto-flip
 * swords are both recognised through the colliders under them, by the component found in their
 * parent. A trigger contact at a z angle inside the sword's allowed window counts as stuck in: it
 * freezes the body, pays money, shows reward text and particles, and may unlock shop items stored
 * in PlayerPrefs. Any other contact counts as a failed flip. Shared state lives on gameManager:
 * checkPlayerCollision must be true for a player contact to be scored, isTurnOn gates the reward
 * and the later reset, and inputManager.allowed is turned back on by delayed coroutines on this
 * component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WoodColliderScript : MonoBehaviourHelper {

    /// <summary>
    /// Counts player contacts scored by this collider. A stuck flip, the interstitial slider update
    /// and the contact-triggered reset only happen while this is still zero. Nothing in this class
    /// sets it back to zero.
    /// </summary>
    public int CollisionCount;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Handles a trigger contact. A player contact is scored only while
    /// gameManager.checkPlayerCollision is true, and that flag is cleared at the end, so one throw
    /// is scored once even if several child colliders enter. Auto-flip swords are scored on every
    /// qualifying contact, with no such flag.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.GetComponentInParent<Player>()) {
            if (gameManager.checkPlayerCollision) {
                collision.gameObject.GetComponentInParent<Player>().isOnGround = true;
                // changeSword asks for one new sword. It is cleared before the coroutine starts,
                // so later contacts in the same throw do not queue another spawn; spawnSword runs
                // 0.6 seconds later.
                if (gameManager.changeSword) {
                    gameManager.changeSword = false;
                    StartCoroutine(SpawnSword());
                }

                // Unity reports eulerAngles.z in 0..360, so subtracting 360 maps it to -360..0; z
                // = 226 gives -134. The sword counts as stuck only on the first contact, and only
                // when that value lies strictly between the y (lower bound) and x (upper bound) of
                // its ItemStuckInAngles entry.
                if (CollisionCount == 0 &&
                    collision.gameObject.transform.parent.eulerAngles.z - 360f < gameManager.shopManager.ItemStuckInAngles[gameManager.swordNumber].x &&
                    collision.gameObject.transform.parent.eulerAngles.z - 360f > gameManager.shopManager.ItemStuckInAngles[gameManager.swordNumber].y) {
                    // Any stuck flip ends the failed streak and the out-of-bounds streak.
                    gameManager.failedFlipInARow = 0;
                    gameManager.throwOfTheBoundInARow = 0;
                    bool isPerfectFlip = false;
                    // A perfect flip is a mapped value strictly between -140 and -130, which is a
                    // raw z between 220 and 230. alwaysPerfect forces a perfect result for any
                    // stuck flip, and every other stuck flip resets the perfect streak.
                    if (collision.gameObject.transform.parent.eulerAngles.z - 360f < -130 && collision.gameObject.transform.parent.eulerAngles.z - 360f > -140) {
                        isPerfectFlip = true;
                        gameManager.perfectFlipInARow++;
                    }
                    else if (gameManager.alwaysPerfect) {
                        isPerfectFlip = true;
                        gameManager.perfectFlipInARow++;
                    }
                    else {
                        gameManager.perfectFlipInARow = 0;
                    }

                    // Non-sticky swords are snapped to -134 degrees, so they rest at the same
                    // angle whatever they landed at.
                    if (!collision.gameObject.GetComponentInParent<Player>().isSticky) {
                        collision.gameObject.GetComponentInParent<Player>().transform.localEulerAngles = new Vector3(0f, 0f, -134f);
                    }

                    // Freezing all constraints stops the body in place. Its child colliders are
                    // made solid here and turned back into triggers by setTriggerOn 0.2 seconds
                    // later.
                    collision.gameObject.GetComponentInParent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                    foreach (Transform child in collision.gameObject.GetComponentInParent<Rigidbody2D>().transform) {
                        if (child.CompareTag("EdgeCollider")) {
                            child.GetComponent<Collider2D>().isTrigger = false;
                        }
                        else if (child.GetComponent<Collider2D>()) {
                            child.GetComponent<Collider2D>().isTrigger = false;
                        }
                    }
                    StartCoroutine(setTriggerOn(collision.gameObject.GetComponentInParent<Rigidbody2D>().transform));
                    #region "rewarded"
                    // Rewards, texts and particles are produced only while isTurnOn is true. The
                    // code after this region still updates the money HUD, ends the turn and
                    // re-enables input in either case.
                    if (gameManager.isTurnOn) {
                        int multiplier = 1;
                        // everyThingDouble doubles the money paid. Further down it also adds the "
                        // x 2" suffix and turns the texts red.
                        if (gameManager.everyThingDouble) {
                            multiplier = 2;
                        }
                        // In bonus shoot mode the phone vibrates unless the flip is perfect, and
                        // no money is paid below.
                        if (gameManager.bonusShoot) {
                            if (!isPerfectFlip) {
                                Handheld.Vibrate();
                            }
                            gameManager.uiManager.SetRollingWoodModeOn();
                        }

                        //reward 
                        if (gameManager.bonusShoot) {
                        }
                        else if (isPerfectFlip) {
                            // Money += permanent multiplier x multiplier x 2 x (swordFlipReward +
                            // RewardIncrement[sword] x (level - 1)). The level is read from
                            // PlayerPrefs and defaults to 1, so a level-1 sword earns just
                            // swordFlipReward. Example: reward 10, increment 5, level 3, permanent
                            // multiplier 1, doubled gives 1 x 2 x 2 x 20 = 80.
                            gameManager.Money += (CommonMethods.GetPermanentMultiplier()) * (int)multiplier * 2 * (gameManager.swordFlipReward + gameManager.shopManager.RewardIncrement[gameManager.swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[gameManager.swordNumber] + Constants.SWORD_LEVEL, 1) - 1));
                        }
                        else {
                            // Same formula without the perfect-flip factor of 2. With the numbers
                            // above and no doubling, it pays 20.
                            gameManager.Money += (CommonMethods.GetPermanentMultiplier()) * (int)multiplier * (gameManager.swordFlipReward + gameManager.shopManager.RewardIncrement[gameManager.swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[gameManager.swordNumber] + Constants.SWORD_LEVEL, 1) - 1));
                        }
                        // Maps the sword's world x to a HUD x as x / 2.5 x 100 x 540 / 100, which
                        // equals x x 216. For example, x = 1.25 gives 270.
                        float rewardTextPositionX = (collision.gameObject.transform.position.x / 2.5f * 100) * 540f / 100f;
                        gameManager.uiManager.RewardedAmountText.transform.gameObject.SetActive(true);
                        gameManager.uiManager.RewardedAmountText.color = gameManager.fontColorYellow;
                        gameManager.uiManager.RewardedAmountText.transform.localPosition = new Vector3(rewardTextPositionX, -175, 0f);

                        if (isPerfectFlip) {
                            // The lifetime perfect-flip count is stored in PlayerPrefs and
                            // incremented before the unlock checks. Each equality threshold below
                            // therefore matches on the single flip that reaches it.
                            PlayerPrefs.SetInt(Constants.PERFECT_FLIP_COUNT, PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) + 1);

                            //unlcok purchasable items by resources
                            #region "unlock item on collect per Flip resources"

                            //background jupiter
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 1 &&
                                PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[6] +
                                                   Constants.IS_PURCHASED, 0) == 0) {
                                // Each unlock first checks the item's IS_PURCHASED flag, so an
                                // item already owned is not unlocked again. It then marks the item
                                // purchased and plays the unlock feedback.
                                PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[6] + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }

                            //ground_9
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 10 &&
                                PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[8] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[8] + Constants.GROUND + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }
                            //background pink city
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 100 &&
                                PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[10] + Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[10] + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }

                            //background boxing world
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 50 &&
                                PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[1] + Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[1] + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }

                            //background swords
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 500 &&
                                PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[7] + Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[7] + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }

                            //ground jupiter
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 5000 &&
                                PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[3] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[3] + Constants.GROUND + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }

                            //ground home
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 1000 &&
                                PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[5] + Constants.GROUND + Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[5] + Constants.GROUND + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }

                            //background times square
                            if (gameManager.perfectFlipInARow == 3 &&
                                PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[9] + Constants.IS_PURCHASED, 0) == 0) {
                                // Streak unlocks use perfectFlipInARow, which this handler resets
                                // on any stuck flip that is not perfect. Three or six perfect
                                // stuck flips therefore have to come one after another.
                                PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[9] + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }
                            //ground antilia
                            if (gameManager.perfectFlipInARow == 6 &&
                                PlayerPrefs.GetInt(gameManager.groundManager.groundNameList[10] +
                                                   Constants.GROUND + Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.groundManager.groundNameList[10] + Constants.GROUND + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }

                            //skins
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 200 && PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[3] +
                                                                                        Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.skinsManager.skinsNameList[3] + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }
                            if (PlayerPrefs.GetInt(Constants.PERFECT_FLIP_COUNT, 0) == 2000 && PlayerPrefs.GetInt(gameManager.skinsManager.skinsNameList[4] +
                                                                                         Constants.IS_PURCHASED, 0) == 0) {
                                PlayerPrefs.SetInt(gameManager.skinsManager.skinsNameList[4] + Constants.IS_PURCHASED, 1);
                                gameManager.uiManager.playItemUnlocked();
                            }
                            #endregion
                            // In bonus shoot mode the text reads RAGE MODE and shows no amount,
                            // matching the absent payout.
                            if (gameManager.bonusShoot) {
                                gameManager.uiManager.RewardedAmountText.text = "RAGE MODE";
                            }
                            else {
                                // The shown amount is base reward x 2 x permanent multiplier.
                                // Doubling is not multiplied in; it appears as a " x 2" suffix
                                // instead. So base 20 with doubling formats 40 and appends " x 2",
                                // while 80 is paid.
                                gameManager.uiManager.RewardedAmountText.text = "" + CommonMethods.getFormattedAmount((gameManager.swordFlipReward + gameManager.shopManager.RewardIncrement[gameManager.swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[gameManager.swordNumber] + Constants.SWORD_LEVEL, 1) - 1)) * 2f * CommonMethods.GetPermanentMultiplier()) + (multiplier == 1 ? "" : " x 2");
                            }
                            // The label text comes from LanguageManager's table: row
                            // currentLanguageNumber, column 7.
                            gameManager.uiManager.PerfectText.text = LanguageManager.uiTextsLang[LanguageManager.currentLanguageNumber, 7];
                            gameManager.uiManager.PerfectText.transform.gameObject.SetActive(true);
                            gameManager.uiManager.PerfectText.color = gameManager.perfectFlipFontColor;
                            gameManager.uiManager.PerfectText.transform.localPosition = new Vector3(rewardTextPositionX, -70, 0f);
                            // Perfect texts stay up for 1.5 seconds; a normal amount stays for 0.5
                            // seconds.
                            StartCoroutine(ResetPerfectText());
                            StartCoroutine(ResetPerfectRewardAmountText());

                        }
                        else {
                            if (gameManager.bonusShoot) {
                                gameManager.uiManager.RewardedAmountText.text = "RAGE MODE";
                            }
                            else {
                                gameManager.uiManager.RewardedAmountText.text = "" + CommonMethods.getFormattedAmount((gameManager.swordFlipReward + gameManager.shopManager.RewardIncrement[gameManager.swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[gameManager.swordNumber] + Constants.SWORD_LEVEL, 1) - 1)) * CommonMethods.GetPermanentMultiplier()) + (multiplier == 1 ? "" : " x 2");
                            }
                            StartCoroutine(ResetRewardAmountText());
                        }
                        // The order matters: perfect wins over bonus shoot, and the doubled check
                        // after it overrides both with red, PerfectText included.
                        if (isPerfectFlip) {
                            gameManager.uiManager.RewardedAmountText.color = gameManager.perfectFlipFontColor;
                        }
                        else if (gameManager.bonusShoot) {
                            gameManager.uiManager.RewardedAmountText.color = Color.white;
                        }
                        else {
                            gameManager.uiManager.RewardedAmountText.color = gameManager.fontColorYellow;
                        }
                        if (multiplier == 2) {
                            gameManager.uiManager.RewardedAmountText.color = Color.red;
                            gameManager.uiManager.PerfectText.color = Color.red;
                        }
                        //particle the latest
                        if (gameManager.particleSystemOnWoodStuckIn != null) {
                            gameManager.particleSystemOnWoodStuckIn.Stop();
                            gameManager.particleSystemOnWoodStuckIn.gameObject.transform.position = new Vector3(collision.gameObject.transform.position.x, -1.89f, collision.gameObject.transform.position.z);
                            if (isPerfectFlip) {
                                gameManager.particleSystemOnWoodStuckIn.startColor = gameManager.perfectFlipParticleColour;
                            }
                            else {
                                gameManager.particleSystemOnWoodStuckIn.startColor = gameManager.getParticleEffectColor(gameManager.swordNumber);
                            }
                            gameManager.particleSystemOnWoodStuckIn.Play();
                        }
                        // If the sword went deeper than swordMaxStuckInPosition for its index, its
                        // local y is raised to that limit. A sword that stopped higher is left as
                        // it is.
                        if (collision.gameObject.transform.parent.localPosition.y <
                            gameManager.swordMaxStuckInPosition[gameManager.swordNumber]) {
                            collision.gameObject.transform.parent.localPosition = new Vector3(collision.gameObject.transform.parent.localPosition.x,
                                                                                              gameManager.swordMaxStuckInPosition[gameManager.swordNumber],
                                                                                              collision.gameObject.transform.parent.localPosition.z);
                        }
                    }
                    #endregion "rewarded"
                    gameManager.uiManager.setMoneyHUD(gameManager.Money);
                    // Ending the turn here makes any pending SetToCenter skip the player reset.
                    // Input returns 0.1 seconds later through EnableInput.
                    gameManager.isTurnOn = false;
                    StartCoroutine(EnableInput());
                }
                else {
                    //collect failed flip score
                    gameManager.failedFlipInARow++;

                    // A contact outside the window, or any contact after the first, counts as
                    // failed. The twentieth failure in a row unlocks background entry 8 if it is
                    // not already owned.
                    if (gameManager.failedFlipInARow == 20 && PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[8] + Constants.IS_PURCHASED, 0) == 0) {
                        PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[8] + Constants.IS_PURCHASED, 1);
                        gameManager.uiManager.playItemUnlocked();
                    }
                    // The interstitial slider advances only on the first contact. SetToCenter,
                    // however, is started for every failed contact.
                    if (CollisionCount == 0) {
                        gameManager.uiManager.UpdateInterstitialSlider();
                    }
                    StartCoroutine(SetToCenter(collision.gameObject));
                }
                // Clearing these flags ends scoring for this throw. Bonus shoot lasts exactly one
                // scored contact.
                gameManager.bonusShoot = false;
                gameManager.checkPlayerCollision = false;
                CollisionCount++;
            }

        }
        else if (collision.gameObject.GetComponentInParent<AutoFlipScript>()) {
            // Auto-flip swords stick when the mapped z lies strictly between -170 and -100, which
            // is a raw z between 190 and 260. This window is fixed rather than read per sword.
            collision.gameObject.GetComponentInParent<AutoFlipScript>().isOnGround = true;
            if (collision.gameObject.transform.parent.eulerAngles.z - 360f < -100f && collision.gameObject.transform.parent.eulerAngles.z - 360f > -170f) {
                // Objects whose name contains Bottle keep their landing angle here, and others are
                // snapped to -134 degrees. The isSticky check further down can still snap any of
                // them.
                if (!collision.gameObject.GetComponentInParent<AutoFlipScript>().name.Contains("Bottle")) {
                    collision.gameObject.GetComponentInParent<AutoFlipScript>().transform.localEulerAngles = new Vector3(0f, 0f, -134f);
                }
                collision.gameObject.GetComponentInParent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                // Unlike the player path, only EdgeCollider children are made solid, and this
                // method starts no coroutine to turn them back into triggers.
                foreach (Transform child in collision.gameObject.GetComponentInParent<Rigidbody2D>().transform) {
                    if (child.CompareTag("EdgeCollider")) {
                        child.GetComponent<Collider2D>().isTrigger = false;
                    }
                }

                #region "reward AF"

                int multiplier = 1;
                // Prestige swords are paid from the player's current sword
                // (gameManager.swordFlipReward and swordNumber) with multiplier 1, ignoring
                // everyThingDouble. Other auto-flip swords are paid from their own swordNumber
                // through shopManager.SwordFlipReward, doubled when everyThingDouble is on.
                if (collision.gameObject.GetComponentInParent<AutoFlipScript>().isPrestige) {
                    gameManager.Money += CommonMethods.GetPermanentMultiplier() * (int)multiplier * (gameManager.swordFlipReward + gameManager.shopManager.RewardIncrement[gameManager.swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[gameManager.swordNumber] + Constants.SWORD_LEVEL, 1) - 1));

                }
                else if (gameManager.everyThingDouble) {
                    gameManager.Money += CommonMethods.GetPermanentMultiplier() * 2 * (gameManager.shopManager.SwordFlipReward[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] + gameManager.shopManager.RewardIncrement[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] + Constants.SWORD_LEVEL, 1) - 1));
                    // multiplier is set after the payment only to drive the red colour and the " x
                    // 2" suffix of the text below.
                    multiplier = 2;
                }
                else {
                    gameManager.Money += CommonMethods.GetPermanentMultiplier() * (gameManager.shopManager.SwordFlipReward[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] + gameManager.shopManager.RewardIncrement[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] + Constants.SWORD_LEVEL, 1) - 1));

                }

                if (!collision.gameObject.GetComponentInParent<AutoFlipScript>().isSticky) {
                    collision.gameObject.GetComponentInParent<AutoFlipScript>().transform.localEulerAngles = new Vector3(0f, 0f, -134f);
                }

                // Same x mapping as for the player (x x 216), but clamped to -440..440 below. For
                // example, x = 3 gives 648 and is shown at 440.
                float rewardTextPositionX = (collision.gameObject.transform.position.x / 2.5f * 100) * 540f / 100f;
                // Each auto-flip landing gets its own text instance, parented to the HUD panel and
                // destroyed 0.5 seconds later by DestroyOpaqueText. The instance is still created
                // when auto-flip is hidden, only with its Text component disabled.
                GameObject obj = Instantiate(gameManager.uiManager.RewardAmountPrefab);
                obj.transform.SetParent(gameManager.uiManager.HUDPanel.transform);
                obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                obj.GetComponent<Text>().color = gameManager.perFlipFontColorAutoFlip;
                if (multiplier == 2) {
                    obj.GetComponent<Text>().color = Color.red;
                }
                if (collision.gameObject.GetComponentInParent<AutoFlipScript>().isPrestige) {
                    // The prestige text shows the amount with the multiplier folded in and no
                    // suffix. The other text shows the base amount and appends " x 2" when
                    // doubled.
                    obj.GetComponent<Text>().text = "" + CommonMethods.getFormattedAmount((CommonMethods.GetPermanentMultiplier() * (int)multiplier * (gameManager.swordFlipReward + gameManager.shopManager.RewardIncrement[gameManager.swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[gameManager.swordNumber] + Constants.SWORD_LEVEL, 1) - 1))));

                }
                else {
                    obj.GetComponent<Text>().text = "" + CommonMethods.getFormattedAmount((gameManager.shopManager.SwordFlipReward[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] + gameManager.shopManager.RewardIncrement[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] * (PlayerPrefs.GetInt(gameManager.shopManager.SwordNameArray[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber] + Constants.SWORD_LEVEL, 1) - 1)) * CommonMethods.GetPermanentMultiplier()) + (multiplier == 1 ? "" : " x 2");
                }
                if (rewardTextPositionX > 440) {
                    rewardTextPositionX = 440;
                }
                else if (rewardTextPositionX < -440) {
                    rewardTextPositionX = -440;
                }
                obj.transform.localPosition = new Vector3(rewardTextPositionX, -80, 0f);
                obj.GetComponent<Text>().enabled = gameManager.isAutoFlipVisible;
                StartCoroutine(DestroyOpaqueText(obj));
                #endregion "reward AF"

                //particle the latest
                if (gameManager.particleSystemAutoFlipOnWoodStuckIn != null && gameManager.isAutoFlipVisible) {
                    gameManager.particleSystemAutoFlipOnWoodStuckIn.Stop();
                    gameManager.particleSystemAutoFlipOnWoodStuckIn.gameObject.transform.position = collision.gameObject.transform.position;
                    Color newColorWithAlpht = gameManager.getParticleEffectColor(collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber);
                    newColorWithAlpht = new Color(newColorWithAlpht.r, newColorWithAlpht.g, newColorWithAlpht.b, 0.5f);
                    gameManager.particleSystemAutoFlipOnWoodStuckIn.startColor = newColorWithAlpht;
                    gameManager.particleSystemAutoFlipOnWoodStuckIn.Play();
                }
                #region "Swords Reposition"
                // Same depth limit as for the player, taken per auto-flip sword index. A prestige
                // sword is then moved to its prestigeSwordResetPosition y regardless of that
                // limit.
                if (collision.gameObject.transform.parent.localPosition.y <
                    gameManager.shopManager.autoFlipStuckInPosition[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber]) {
                    collision.gameObject.transform.parent.localPosition = new Vector3(collision.gameObject.transform.parent.localPosition.x,
                                                                                      gameManager.shopManager.autoFlipStuckInPosition[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber],
                                                                                      collision.gameObject.transform.parent.localPosition.z);
                }
                if (collision.gameObject.GetComponentInParent<AutoFlipScript>().isPrestige) {
                    collision.gameObject.transform.parent.localPosition = new Vector3(collision.gameObject.transform.parent.localPosition.x,
                        gameManager.prestigeManager.prestigeSwordResetPosition[collision.gameObject.GetComponentInParent<AutoFlipScript>().swordNumber],
                        collision.gameObject.transform.parent.localPosition.z);
                }

                #endregion
                gameManager.uiManager.setMoneyHUD(gameManager.Money);
            }

        }
    }

    /// <summary>
    /// Turns every collider child of the frozen body back into a trigger 0.2 seconds after it was
    /// made solid. The parameter hides the component's own transform property, so the loop walks
    /// the passed body's children.
    /// </summary>
    IEnumerator setTriggerOn(Transform transform) {
        yield return new WaitForSeconds(0.2f);
        foreach (Transform child in transform) {
            if (child.CompareTag("EdgeCollider")) {
                child.GetComponent<Collider2D>().isTrigger = true;
            }
            else if (child.GetComponent<Collider2D>()) {
                child.GetComponent<Collider2D>().isTrigger = true;
            }
        }
    }
    /// <summary>
    /// Handles solid contacts. For the player this is always a failed flip, scored once per throw
    /// through checkPlayerCollision. The interstitial slider and SetToCenter are triggered only on
    /// this collider's first contact.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.GetComponentInParent<Player>()) {
            if (gameManager.checkPlayerCollision) {
                collision.gameObject.GetComponentInParent<Player>().isOnGround = true;
                gameManager.checkPlayerCollision = false;

                //collect failed flip score
                gameManager.failedFlipInARow++;

                if (gameManager.failedFlipInARow == 20 && PlayerPrefs.GetInt(gameManager.backgroundManager.backgroundNameList[8] + Constants.IS_PURCHASED, 0) == 0) {
                    PlayerPrefs.SetInt(gameManager.backgroundManager.backgroundNameList[8] + Constants.IS_PURCHASED, 1);
                    gameManager.uiManager.playItemUnlocked();
                }

                if (CollisionCount == 0) {
                    gameManager.uiManager.UpdateInterstitialSlider();
                    StartCoroutine(SetToCenter(collision.gameObject));
                }
                CollisionCount++;
            }
        }
        else if (collision.gameObject.GetComponentInParent<AutoFlipScript>()) {
            // An auto-flip sword whose mapped angle is inside its stuck window is left to
            // OnTriggerEnter2D. Any other landing is marked on the ground and sent back to its
            // start 0.5 seconds later.
            if (collision.gameObject.GetComponentInParent<AutoFlipScript>().transform.eulerAngles.z - 360f < -100f && collision.gameObject.GetComponentInParent<AutoFlipScript>().transform.eulerAngles.z - 360f > -170f) {
                //Do Nothing
            }
            else {
                collision.gameObject.GetComponentInParent<AutoFlipScript>().isOnGround = true;
                StartCoroutine(SetToCenter(collision.gameObject));
            }
        }
    }

    /// <summary>
    /// Delays the next sword by 0.6 seconds. It does not run if SetToCenter's StopAllCoroutines
    /// fires first.
    /// </summary>
    IEnumerator SpawnSword() {
        yield return new WaitForSeconds(0.6f);

        gameManager.spawnSword();
    }


    /// <summary>
    /// After 0.5 seconds, returns a missed sword to its start. For the player it acts only while
    /// isTurnOn is still true, so a sword that stuck in the meantime is left alone. It freezes the
    /// body, sets -133 degrees and moves it to x 0 at swordResetPosition for the current sword.
    /// </summary>
    IEnumerator SetToCenter(GameObject gameObject) {
        yield return new WaitForSeconds(0.5f);
        if (gameObject.GetComponentInParent<Player>() && gameManager.isTurnOn) {
            gameManager.isTurnOn = false;
            if (gameObject.GetComponentInParent<Rigidbody2D>()) {
                gameObject.GetComponentInParent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            }
            if (gameObject.GetComponentInParent<Player>()) {
                gameObject.GetComponentInParent<Player>().transform.eulerAngles = new Vector3(0f, 0f, -133f);
                gameObject.GetComponentInParent<Player>().transform.position = new Vector3(0f, gameManager.swordResetPosition[gameManager.swordNumber], 0f);
            }

            yield return new WaitForSeconds(0.1f);

            // Triggers are restored only after the move and a further 0.1-second wait.
            foreach (Transform child in gameObject.GetComponentInParent<Player>().transform) {
                if (child && child.GetComponent<Collider2D>()) {
                    child.GetComponent<Collider2D>().isTrigger = true;
                }
            }
            gameManager.inputManager.allowed = true;

            // StopAllCoroutines cancels every coroutine still pending on this component, such as
            // text resets, DestroyOpaqueText and SpawnSword. The auto-flip texts are removed by
            // name just before, since their own delayed destroy may be among those cancelled.
            removeAllRewardAmountText();
            StopAllCoroutines();

        }
        else if (gameObject.GetComponentInParent<AutoFlipScript>()) {
            // Auto-flip swords are reset without checking isTurnOn. They go to their own
            // xPosition, the player's current swordResetPosition, and z 1.
            gameObject.GetComponentInParent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            gameObject.GetComponentInParent<AutoFlipScript>().transform.eulerAngles = new Vector3(0f, 0f, -133f);
            gameObject.GetComponentInParent<AutoFlipScript>().transform.position = new Vector3(gameObject.GetComponentInParent<AutoFlipScript>().xPosition, gameManager.swordResetPosition[gameManager.swordNumber], 1f);

        }

    }
    /// <summary>
    /// Destroys every HUD child whose name contains RewardAutoFlipText. Destroy takes effect at the
    /// end of the frame, so the child count and indices stay stable while the loop runs.
    /// </summary>
    public void removeAllRewardAmountText() {
        for (int i = 0; i < gameManager.uiManager.HUDPanel.transform.childCount; i++) {
            if (gameManager.uiManager.HUDPanel.transform.GetChild(i).name.Contains("RewardAutoFlipText")) {
                Destroy(gameManager.uiManager.HUDPanel.transform.GetChild(i).gameObject);
            }
        }
    }
    /// <summary>
    /// Releases all constraints on the given body after one second.
    /// </summary>
    IEnumerator UnFreeze(Rigidbody2D rigidbody2D) {
        yield return new WaitForSeconds(1f);
        rigidbody2D.constraints = RigidbodyConstraints2D.None;
    }

    /// <summary>
    /// Clears and hides the shared reward text 0.5 seconds after a normal flip.
    /// </summary>
    IEnumerator ResetRewardAmountText() {
        yield return new WaitForSeconds(0.5f);
        gameManager.uiManager.RewardedAmountText.text = "";
        gameManager.uiManager.RewardedAmountText.transform.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same reset after 1.5 seconds, started for perfect flips.
    /// </summary>
    IEnumerator ResetPerfectRewardAmountText() {
        yield return new WaitForSeconds(1.5f);
        gameManager.uiManager.RewardedAmountText.text = "";
        gameManager.uiManager.RewardedAmountText.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the perfect label 1.5 seconds after it is shown.
    /// </summary>
    IEnumerator ResetPerfectText() {
        yield return new WaitForSeconds(1.5f);
        gameManager.uiManager.PerfectText.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroys one auto-flip reward text 0.5 seconds after it was created.
    /// </summary>
    IEnumerator DestroyOpaqueText(GameObject gameObject) {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Gives input back 0.1 seconds after a stuck flip.
    /// </summary>
    IEnumerator EnableInput() {
        yield return new WaitForSeconds(0.1f);
        gameManager.inputManager.allowed = true;
    }

    /// <summary>
    /// Returns true when the player's z is within 20 degrees of upright. Because Unity reports z in
    /// 0..360, the first test covers 0 to 20 and the second, after subtracting 360, covers 340 to
    /// 360; z = 350 gives -10 and passes.
    /// </summary>
    private bool checkPerfectDrop(GameObject gameObject) {
        if ((gameObject.GetComponentInParent<Player>().transform.eulerAngles.z > -20 && gameObject.GetComponentInParent<Player>().transform.eulerAngles.z < 20) ||
             (gameObject.GetComponentInParent<Player>().transform.eulerAngles.z - 360f > -20 && gameObject.GetComponentInParent<Player>().transform.eulerAngles.z - 360f < 20)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Turns the transform's z from its current angle to -134 over duration seconds, stepping once
    /// per frame with a Lerp on t / duration. The last frame may overshoot duration, but Mathf.Lerp
    /// clamps the factor at 1, so the rotation ends exactly at -134.
    /// </summary>
    IEnumerator Rotate(float duration, Transform transform) {
        float startRotation = transform.eulerAngles.z;
        float endRotation = -134f;
        float t = 0.0f;
        while (t < duration) {
            t += Time.deltaTime;
            float zRotation = Mathf.Lerp(startRotation, endRotation, t / duration);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x,
                                                transform.eulerAngles.y, zRotation);
            yield return null;
        }
    }
}
