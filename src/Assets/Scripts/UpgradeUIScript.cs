/*
 * Runs the upgrade screen. onCreate loads the mission scene when the user idx is 0; otherwise it
 * asks the server for the user. A reply with status 200 replaces
 * MissionManagerScript.instance.user and rebuilds ten upgrade rows. Clicking a row stores its
 * number in UpgradeManagerScript.instance.selectedUpgrade and previews the next level's stats and
 * cost. The confirm button is enabled only when cash, plus a medal from level 6 on, suffices.
 * Confirming posts the upgrade, and a 200 reply re-fetches the user, so levels, cash and medals
 * always come from the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpgradeUIScript : MonoBehaviour
{
    /// <summary>
    /// Upper bound for every item level. showUpgradeDialog opens the dialog only while the current
    /// level is below 9, and each row's slider shows level / 9.
    /// </summary>
    private const int MAX_LEVEL = 9;

    /// <summary>
    /// Prefab instantiated once per row in createContentView. It must carry an
    /// UpgradeListItemScript, because its title, description, level and root fields are written
    /// directly.
    /// </summary>
    public GameObject upgradeListItem;
    /// <summary>
    /// Replaced by a new list on every createContentView. Each entry's buttonClickedEvent carries
    /// the fixed row number that onItemClicked switches on.
    /// </summary>
    public List<UpgradeListItemData> upgradeListItemDataList;
    /// <summary>
    /// Parent of the instantiated rows. Its height is set to 240 per row so the scroll area fits
    /// all of them.
    /// </summary>
    public RectTransform content;

    /// <summary>
    /// Confirmation dialog. showUpgradeDialog opens it, and both dialog buttons close it.
    /// </summary>
    public GameObject dialog;
    public Text messageText;
    public Button confirmButton;

    public Text statusText;
    public GameObject redDot;
    /// <summary>
    /// Text inside redDot's Button. It is cached in Awake because createContentView writes the item
    /// box count into it on every refresh.
    /// </summary>
    private Text redDotButtonText;

    private void Awake()
    {
        // Requires redDot to hold a Button with a Text on itself or a child.
        // GetComponentInChildren searches the object first, then its children.
        redDotButtonText = redDot.GetComponent<Button>().GetComponentInChildren<Text>();
    }

    /// <summary>
    /// With user idx 0 no request is sent and the mission scene loads instead. Any other idx starts
    /// the user fetch, and a successful reply builds the list through createContentView.
    /// </summary>
    public void onCreate()
    {
        if ( MissionManagerScript.instance.user.idx == 0 )
        {
            SceneManager.LoadScene( "MissionScene" );
        }
        else
        {
            userProcess();
        }
        
    }

    /// <summary>
    /// i is the row number bound in createContentView, 1 to 10. The preview always describes
    /// current level + 1, using the same lookup tables the list uses. Numbers outside 1 to 10 fall
    /// to default and leave the message empty.
    /// </summary>
    private void onItemClicked( int i )
    {
        // Stored in the manager first because showUpgradeDialog and upgradeProcess read the
        // selection from there rather than taking a parameter.
        UpgradeManagerScript.instance.selectedUpgrade = i;

        var message = string.Empty;
        // Starts true, and each failed check only sets it false, so the checks can run in any
        // order.
        var isAvailable = true;
               
        switch (i)
        {
            case 1:
                // Preview of the next level. For example, shot1Level 2 gives level1 3, which shows
                // damage 20, 5 shot per frame and a cost of 4000.
                var level1 = MissionManagerScript.instance.user.shot1Level + 1;
                message += "Upgrade Cannon Level : " + level1 + "\n\n";
                message += "Damage : " + generateShot1_2_7_8Damage(level1) + "\n";
                message += "Shot Per Frame : " + generateShot1_2_7Frame(level1) + "\n";
                message += "Cost : " + generateCost(level1) + " Cash";

                // The cost doubles per level from 1000, so reaching level 6 needs at least 32000
                // cash.
                if ( MissionManagerScript.instance.user.cash < generateCost(level1) )
                {
                    isAvailable = false;
                }

                // Levels 6 to 9 also need a medal. " + Medal" is appended whenever the level is
                // above 5, and confirm is disabled only when medal is below 1.
                if ( level1 > 5 )
                {
                    message += " + Medal";

                    if( MissionManagerScript.instance.user.medal < 1 )
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 2:
                var level2 = MissionManagerScript.instance.user.shot2Level + 1;
                message += "Upgrade Machine Gun Level : " + level2 + "\n\n";
                message += "Damage : " + generateShot1_2_7_8Damage(level2) + "\n";
                message += "Shot Per Frame : " + generateShot1_2_7Frame(level2) + "\n";
                message += "Cost : " + generateCost(level2) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level2))
                {
                    isAvailable = false;
                }

                if (level2 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 3:
                var level3 = MissionManagerScript.instance.user.shot3Level + 1;
                message += "Upgrade Sidewinder Level : " + level3 + "\n\n";
                // Per-missile damage times missile count. Level 5 shows 90 x 6.
                message += "Damage : " + generateShot3_4Damage(level3) + " x " + generateShot3EA(level3) + "\n";
                // Fixed at 60 whatever the level, as in the list row.
                message += "Shot Per Frame : " + "60" + "\n";
                message += "Cost : " + generateCost(level3) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level3))
                {
                    isAvailable = false;
                }

                if (level3 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 4:
                var level4 = MissionManagerScript.instance.user.shot4Level + 1;
                message += "Upgrade Tomahawk Level : " + level4 + "\n\n";
                // Reuses the shot 3/4 damage table as armor. Level 3 shows 60 x 2.
                message += "Armor : " + generateShot3_4Damage(level4)  + " x " + generateShot4_8EA(level4) + "\n";
                message += "Shot Per Frame : " + "120" + "\n";
                message += "Cost : " + generateCost(level4) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level4))
                {
                    isAvailable = false;
                }

                if (level4 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 5:
                var level5 = MissionManagerScript.instance.user.shot5Level + 1;
                message += "Upgrade Sparrow Level : " + level5 + "\n\n";
                // Level 6 shows 40 x 5: flat damage rises after level 5 while the count stays at
                // 5.
                message += "Damage : " + generateShot5Damage(level5) + " x " + generateShot5EA(level5) + "\n";
                message += "Shot Per Frame : " + "120" + "\n";
                message += "Cost : " + generateCost(level5) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level5))
                {
                    isAvailable = false;
                }

                if (level5 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 6:
                var level6 = MissionManagerScript.instance.user.shot6Level + 1;
                message += "Upgrade Big Boy Level : " + level6 + "\n\n";
                // Level 3 shows 240 damage at 90 frames.
                message += "Damage : " + generateShot6Damage(level6) + "\n";
                message += "Shot Per Frame : " + generateShot6Frame(level6) + "\n";
                message += "Cost : " + generateCost(level6) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level6))
                {
                    isAvailable = false;
                }

                if (level6 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 7:
                var level7 = MissionManagerScript.instance.user.shot7Level + 1;
                message += "Upgrade Tornado Level : " + level7 + "\n\n";
                // Same damage table as the cannon, with a fixed multiplier of 2.
                message += "Damage : " + generateShot1_2_7_8Damage(level7) + " x 2\n";
                message += "Shot Per Frame : " + generateShot1_2_7Frame(level7) + "\n";
                message += "Cost : " + generateCost(level7) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level7))
                {
                    isAvailable = false;
                }

                if (level7 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 8:
                var level8 = MissionManagerScript.instance.user.shot8Level + 1;
                message += "Upgrade Crew Level : " + level8 + "\n\n";
                // Level 5 shows 30 x 3, and the frame value stays at 10.
                message += "Damage : " + generateShot1_2_7_8Damage(level8) + " x " + generateShot4_8EA(level8) + "\n";
                message += "Shot Per Frame : " + "10" + "\n";
                message += "Cost : " + generateCost(level8) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level8))
                {
                    isAvailable = false;
                }

                if (level8 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 9:
                var level9 = MissionManagerScript.instance.user.shot9Level + 1;
                message += "Upgrade Endurance Level : " + level9 + "\n\n";
                // Armor and energy both use 75 + 25 per level: level 1 gives 100 and level 9 gives
                // 300. createContentView uses the same formula, so both must change together.
                message += "Armor : " + ( 75 + level9 * 25 ) + "\n";
                message += "Energy : " + ( 75 + level9 * 25 ) + "\n";
                message += "Cost : " + generateCost(level9) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level9))
                {
                    isAvailable = false;
                }

                if (level9 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            case 10:
                var level10 = MissionManagerScript.instance.user.shot10Level + 1;
                message += "Upgrade Ability Level : " + level10 + "\n\n";
                // The slow rate drops 5 points per level from 55: level 1 gives 50% and level 9
                // gives 10%. Beam damage is 5 per level and bomb damage 10 per level, so level 9
                // shows 45 and 90.
                message += "Focus Slow Rate : " + ( 55 - (level10 * 5) ) + "%\n";
                message += "Beam Damage Per Frame : " + level10 * 5 + "\n";
                message += "Bomb Damage : " + level10 * 10 + "\n";
                message += "Cost : " + generateCost(level10) + " Cash";

                if (MissionManagerScript.instance.user.cash < generateCost(level10))
                {
                    isAvailable = false;
                }

                if (level10 > 5)
                {
                    message += " + Medal";

                    if (MissionManagerScript.instance.user.medal < 1)
                    {
                        isAvailable = false;
                    }
                }

                break;
            default:
                break;
        }

        // The whole preview is built before being shown; the dialog text is replaced, not appended
        // to.
        messageText.text = message;

        if ( isAvailable )
        {
            confirmButton.interactable = true;
        }
        else
        {
            confirmButton.interactable = false;
        }
        

        // For an item already at MAX_LEVEL the next level is 10, which every table maps to 0. The
        // message is still built, but showUpgradeDialog keeps the dialog closed.
        showUpgradeDialog();
    }

    /// <summary>
    /// Opens the dialog only when the selected item's current level is below MAX_LEVEL. It never
    /// closes the dialog, so a dialog that is already open stays open.
    /// </summary>
    private void showUpgradeDialog()
    {
        var isShow = false;

        switch( UpgradeManagerScript.instance.selectedUpgrade )
        {
            case 1:
                if ( MissionManagerScript.instance.user.shot1Level < MAX_LEVEL )
                {
                    isShow = true;
                }
                break;
            case 2:
                if (MissionManagerScript.instance.user.shot2Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 3:
                if (MissionManagerScript.instance.user.shot3Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 4:
                if (MissionManagerScript.instance.user.shot4Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 5:
                if (MissionManagerScript.instance.user.shot5Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 6:
                if (MissionManagerScript.instance.user.shot6Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 7:
                if (MissionManagerScript.instance.user.shot7Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 8:
                if (MissionManagerScript.instance.user.shot8Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 9:
                if (MissionManagerScript.instance.user.shot9Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            case 10:
                if (MissionManagerScript.instance.user.shot10Level < MAX_LEVEL)
                {
                    isShow = true;
                }
                break;
            default:
                break;
        }

        if (isShow)
        {
            // Calls SetActive only when the dialog is not already active.
            if (!dialog.activeSelf)
            {
                dialog.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Navigation buttons load scenes by name, so each name must match a scene included in the
    /// build.
    /// </summary>
    public void missionButtonAction()
    {
        SceneManager.LoadScene( "MissionScene" );
    }

    public void upgradeButtonAction()
    {
        SceneManager.LoadScene( "UpgradeScene" );
    }

    public void shopButtonAction()
    {
        SceneManager.LoadScene("ShopScene");
    }

    public void rankButtonAction()
    {
        SceneManager.LoadScene("RankScene");
    }

    /// <summary>
    /// The cost is 1000 × 2^(level − 1): level 4 costs 8000 and level 9 costs 256000. Any level
    /// outside 1 to 9, including 10 after the cap, returns 0.
    /// </summary>
    private int generateCost(int level)
    {
        int cost = 0;

        switch( level )
        {
            case 1:
                cost = 1000;
                break;
            case 2:
                cost = 2000;
                break;
            case 3:
                cost = 4000;
                break;
            case 4:
                cost = 8000;
                break;
            case 5:
                cost = 16000;
                break;
            case 6:
                cost = 32000;
                break;
            case 7:
                cost = 64000;
                break;
            case 8:
                cost = 128000;
                break;
            case 9:
                cost = 256000;
                break;
        }

        return cost;
    }

    /// <summary>
    /// Damage table shared by cannon, machine gun, tornado and crew. Levels 2–3 and 4–5 share a
    /// value, then it rises 10 per level to 70 at level 9. Outside 1 to 9 it returns 0.
    /// </summary>
    private int generateShot1_2_7_8Damage(int level)
    {
        int damage = 0;

        switch( level )
        {
            case 1:
                damage = 10;
                break;
            case 2:
            case 3:
                damage = 20;
                break;
            case 4:
            case 5:
                damage = 30;
                break;
            case 6:
                damage = 40;
                break;
            case 7:
                damage = 50;
                break;
            case 8:
                damage = 60;
                break;
            case 9:
                damage = 70;
                break;
        }

        return damage;
    }

    /// <summary>
    /// Same shape as the shared table at three times the scale, 30 to 210. Used for sidewinder
    /// damage and tomahawk armor.
    /// </summary>
    private int generateShot3_4Damage(int level)
    {
        int damage = 0;

        switch (level)
        {
            case 1:
                damage = 30;
                break;
            case 2:
            case 3:
                damage = 60;
                break;
            case 4:
            case 5:
                damage = 90;
                break;
            case 6:
                damage = 120;
                break;
            case 7:
                damage = 150;
                break;
            case 8:
                damage = 180;
                break;
            case 9:
                damage = 210;
                break;
        }

        return damage;
    }

    /// <summary>
    /// Flat 30 through level 5, then rising 10 per level to 70 at level 9.
    /// </summary>
    private int generateShot5Damage(int level)
    {
        int damage = 0;

        switch (level)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                damage = 30;
                break;
            case 6:
                damage = 40;
                break;
            case 7:
                damage = 50;
                break;
            case 8:
                damage = 60;
                break;
            case 9:
                damage = 70;
                break;
        }

        return damage;
    }

    /// <summary>
    /// Twelve times the shared damage table, from 120 at level 1 to 840 at level 9.
    /// </summary>
    private int generateShot6Damage(int level)
    {
        int damage = 0;

        switch (level)
        {
            case 1:
                damage = 120;
                break;
            case 2:
            case 3:
                damage = 240;
                break;
            case 4:
            case 5:
                damage = 360;
                break;
            case 6:
                damage = 480;
                break;
            case 7:
                damage = 600;
                break;
            case 8:
                damage = 720;
                break;
            case 9:
                damage = 840;
                break;
        }

        return damage;
    }

    /// <summary>
    /// Value shown as Shot Per Frame: 10 for levels 1–2, 5 for 3–4, and 3 from level 5 on. Outside
    /// 1 to 9 it returns 0.
    /// </summary>
    private int generateShot1_2_7Frame(int level)
    {
        int frame = 0;

        switch (level)
        {
            case 1:
            case 2:
                frame = 10;
                break;
            case 3:
            case 4:
                frame = 5;
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                frame = 3;
                break;
        }

        return frame;
    }

    /// <summary>
    /// Count shown after " x " for the sidewinder: 2, then 4, then 6 from level 5.
    /// </summary>
    private int generateShot3EA(int level)
    {
        int ea = 0;

        switch (level)
        {
            case 1:
            case 2:
                ea = 2;
                break;
            case 3:
            case 4:
                ea = 4;
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                ea = 6;
                break;
        }

        return ea;
    }

    /// <summary>
    /// Sparrow count equals the level up to 5 and then stays at 5. Outside 1 to 9 it returns 0.
    /// </summary>
    private int generateShot5EA(int level)
    {
        int ea = 0;

        switch (level)
        {
            case 1:
                ea = 1;
                break;
            case 2:
                ea = 2;
                break;
            case 3:
                ea = 3;
                break;
            case 4:
                ea = 4;
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                ea = 5;
                break;
            default:
                break;
        }

        return ea;
    }

    /// <summary>
    /// Count used for both tomahawk and crew: 1 for levels 1–2, 2 for 3–4, and 3 from level 5.
    /// </summary>
    private int generateShot4_8EA(int level)
    {
        int ea = 0;

        switch (level)
        {
            case 1:
            case 2:
                ea = 1;
                break;
            case 3:
            case 4:
                ea = 2;
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                ea = 3;
                break;
        }

        return ea;
    }

    /// <summary>
    /// Big Boy frame value: 180 for levels 1–2, 90 for 3–4, and 54 from level 5.
    /// </summary>
    private int generateShot6Frame(int level)
    {
        int frame = 0;

        switch (level)
        {
            case 1:
            case 2:
                frame = 180;
                break;
            case 3:
            case 4:
                frame = 90;
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                frame = 54;
                break;
        }

        return frame;
    }

    /// <summary>
    /// upgradeProcess only starts the request, so the dialog closes at once. The list refreshes
    /// later, after both the upgrade and user replies arrive, and a failed request only logs,
    /// leaving the screen as it was.
    /// </summary>
    public void dialogConfirmButtonAction()
    {
        upgradeProcess();

        dialog.SetActive(false);
    }

    public void dialogCancelButtonAction()
    {
        dialog.SetActive(false);
    }

    /// <summary>
    /// Builds one data entry per item from the current user, ten in all. It then destroys every
    /// object tagged UpgradeListItem and instantiates fresh rows, so repeated refreshes do not
    /// stack rows. It also refreshes the status text and the red dot.
    /// </summary>
    private void createContentView()
    {
        upgradeListItemDataList = new List<UpgradeListItemData>();

        var shot1Level = MissionManagerScript.instance.user.shot1Level;

        var title = "Cannon Level : " + shot1Level;
        var description = string.Empty;

        // At level 0 the tables return 0, so the row shows "Upgrade Available" instead of stats.
        if (shot1Level > 0)
        {
            description += "Damage : " + generateShot1_2_7_8Damage(shot1Level) + "\n";
            description += "Shot Per Frame : " + generateShot1_2_7Frame(shot1Level);
        }
        else
        {
            description += "Upgrade Available";
        }        
        
        var upgradeListItemData1 = new UpgradeListItemData();
        upgradeListItemData1.title = title;
        upgradeListItemData1.description = description;
        upgradeListItemData1.level = shot1Level;
        upgradeListItemData1.buttonClickedEvent = new Button.ButtonClickedEvent();
        // The delegate captures the literal row number, which must match the case numbers in
        // onItemClicked.
        upgradeListItemData1.buttonClickedEvent.AddListener(delegate () { onItemClicked(1); });

        upgradeListItemDataList.Add(upgradeListItemData1);

        var shot2Level = MissionManagerScript.instance.user.shot2Level;

        var title2 = "Machine Gun Level : " + shot2Level;
        var description2 = string.Empty;

        if (shot2Level > 0)
        {
            description2 += "Damage : " + generateShot1_2_7_8Damage(shot2Level) + "\n";
            description2 += "Shot Per Frame : " + generateShot1_2_7Frame(shot2Level);
        }
        else
        {
            description2 += "Upgrade Available";
        }

        var upgradeListItemData2 = new UpgradeListItemData();
        upgradeListItemData2.title = title2;
        upgradeListItemData2.description = description2;
        upgradeListItemData2.level = shot2Level;
        upgradeListItemData2.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData2.buttonClickedEvent.AddListener(delegate () { onItemClicked(2); });

        upgradeListItemDataList.Add(upgradeListItemData2);

        var shot3Level = MissionManagerScript.instance.user.shot3Level;

        var title3 = "Sidewinder Level : " + shot3Level;
        var description3 = string.Empty;

        if (shot3Level > 0)
        {
            description3 += "Damage : " + generateShot3_4Damage(shot3Level) + " x " + generateShot3EA(shot3Level) + "\n";
            description3 += "Shot Per Frame : " + "60" + "\n";
            description3 += "Remarks : Explosion (S)";
        }
        else
        {
            // Items with remarks show the remark above "Upgrade Available" even at level 0.
            description3 += "Remarks : Explosion (S)\n";
            description3 += "Upgrade Available";
        }        

        var upgradeListItemData3 = new UpgradeListItemData();
        upgradeListItemData3.title = title3;
        upgradeListItemData3.description = description3;
        upgradeListItemData3.level = shot3Level;
        upgradeListItemData3.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData3.buttonClickedEvent.AddListener(delegate () { onItemClicked(3); });

        upgradeListItemDataList.Add(upgradeListItemData3);

        var shot4Level = MissionManagerScript.instance.user.shot4Level;

        var title4 = "Tomahawk Level : " + shot4Level;
        var description4 = string.Empty;

        if ( shot4Level > 0 )
        {
            description4 += "Armor : " + generateShot3_4Damage(shot4Level) + " x " + generateShot4_8EA(shot4Level) + "\n";
            description4 += "Shot Per Frame : " + "120" + "\n";
            description4 += "Remarks : Barrier";
        }
        else
        {
            description4 += "Remarks : Barrier\n";
            description4 += "Upgrade Available";
        }        

        var upgradeListItemData4 = new UpgradeListItemData();
        upgradeListItemData4.title = title4;
        upgradeListItemData4.description = description4;
        upgradeListItemData4.level = shot4Level;
        upgradeListItemData4.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData4.buttonClickedEvent.AddListener(delegate () { onItemClicked(4); });

        upgradeListItemDataList.Add(upgradeListItemData4);

        var shot5Level = MissionManagerScript.instance.user.shot5Level;

        var title5 = "Sparrow Level : " + shot5Level;
        var description5 = string.Empty;

        if ( shot5Level > 0 )
        {
            description5 += "Damage : " + generateShot5Damage(shot5Level) + " x " + generateShot5EA(shot5Level) + "\n";
            description5 += "Shot Per Frame : " + "120" + "\n";
            description5 += "Remarks : Homming, Explosion (S)";
        }
        else
        {
            description5 += "Remarks : Homming, Explosion (S)\n";
            description5 += "Upgrade Available";
        }        

        var upgradeListItemData5 = new UpgradeListItemData();
        upgradeListItemData5.title = title5;
        upgradeListItemData5.description = description5;
        upgradeListItemData5.level = shot5Level;
        upgradeListItemData5.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData5.buttonClickedEvent.AddListener(delegate () { onItemClicked(5); });

        upgradeListItemDataList.Add(upgradeListItemData5);

        var shot6Level = MissionManagerScript.instance.user.shot6Level;

        var title6 = "Big Boy Level : " + shot6Level;
        var description6 = string.Empty;

        if ( shot6Level > 0 )
        {
            description6 += "Damage : " + generateShot6Damage(shot6Level) + "\n";
            description6 += "Shot Per Frame : " + generateShot6Frame(shot6Level) + "\n";
            description6 += "Remarks : Explosion (L)";
        }
        else
        {
            description6 += "Remarks : Explosion (L)\n";
            description6 += "Upgrade Available";
        }        

        var upgradeListItemData6 = new UpgradeListItemData();
        upgradeListItemData6.title = title6;
        upgradeListItemData6.description = description6;
        upgradeListItemData6.level = shot6Level;
        upgradeListItemData6.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData6.buttonClickedEvent.AddListener(delegate () { onItemClicked(6); });

        upgradeListItemDataList.Add(upgradeListItemData6);

        var shot7Level = MissionManagerScript.instance.user.shot7Level;

        var title7 = "Tornado Level : " + shot7Level;
        var description7 = string.Empty;

        if ( shot7Level > 0 )
        {

            description7 += "Damage : " + generateShot1_2_7_8Damage(shot7Level) + " x 2\n";
            description7 += "Shot Per Frame : " + generateShot1_2_7Frame(shot7Level);
        }
        else
        {
            description7 += "Upgrade Available";
        }

        var upgradeListItemData7 = new UpgradeListItemData();
        upgradeListItemData7.title = title7;
        upgradeListItemData7.description = description7;
        upgradeListItemData7.level = shot7Level;
        upgradeListItemData7.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData7.buttonClickedEvent.AddListener(delegate () { onItemClicked(7); });

        upgradeListItemDataList.Add(upgradeListItemData7);

        var shot8Level = MissionManagerScript.instance.user.shot8Level;

        var title8 = "Crew Level : " + shot8Level;
        var description8 = string.Empty;

        if (shot8Level > 0)
        {
            description8 += "Damage : " + generateShot1_2_7_8Damage(shot8Level) + " x " + generateShot4_8EA(shot8Level) + "\n";
            description8 += "Shot Per Frame : " + "10";
        }
        else
        {
            description8 += "Upgrade Available";
        }

        var upgradeListItemData8 = new UpgradeListItemData();
        upgradeListItemData8.title = title8;
        upgradeListItemData8.description = description8;
        upgradeListItemData8.level = shot8Level;
        upgradeListItemData8.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData8.buttonClickedEvent.AddListener(delegate () { onItemClicked(8); });

        upgradeListItemDataList.Add(upgradeListItemData8);

        var shot9Level = MissionManagerScript.instance.user.shot9Level;

        var title9 = "Endurance Level : " + shot9Level;
        var description9 = string.Empty;

        if ( shot9Level > 0 )
        {
            // Same armor and energy formula as the Endurance preview in onItemClicked.
            description9 += "Armor : " + ( 75 + shot9Level * 25 ) + "\n";
            description9 += "Energy : " + ( 75 + shot9Level * 25 );
        }
        else
        {
            description9 += "Upgrade Available";
        }        

        var upgradeListItemData9 = new UpgradeListItemData();
        upgradeListItemData9.title = title9;
        upgradeListItemData9.description = description9;
        upgradeListItemData9.level = shot9Level;
        upgradeListItemData9.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData9.buttonClickedEvent.AddListener(delegate () { onItemClicked(9); });

        upgradeListItemDataList.Add(upgradeListItemData9);

        var shot10Level = MissionManagerScript.instance.user.shot10Level;

        var title10 = "Ability Level : " + shot10Level;
        var description10 = string.Empty;

        if ( shot10Level > 0 )
        {
            // Same slow-rate, beam and bomb formulas as the Ability preview in onItemClicked.
            description10 += "Focus Slow Rate : " + ( 55 - (shot10Level * 5) ) + "%\n";
            description10 += "Beam Damage Per Frame : " + shot10Level * 5 + "\n";
            description10 += "Bomb Damage : " + shot10Level * 10;
        }
        else
        {
            description10 += "Upgrade Available";
        }        

        var upgradeListItemData10 = new UpgradeListItemData();
        upgradeListItemData10.title = title10;
        upgradeListItemData10.description = description10;
        upgradeListItemData10.level = shot10Level;
        upgradeListItemData10.buttonClickedEvent = new Button.ButtonClickedEvent();
        upgradeListItemData10.buttonClickedEvent.AddListener(delegate () { onItemClicked(10); });

        upgradeListItemDataList.Add(upgradeListItemData10);

        // Finds every active object with the tag, not only children of content, so the row prefab
        // must carry this tag for old rows to be removed. Destroy takes effect at the end of the
        // frame, so old and new rows coexist until then.
        var removeObjects = GameObject.FindGameObjectsWithTag("UpgradeListItem");

        foreach ( var removeObject in removeObjects )
        {
            Destroy(removeObject);
        }

        for (int i = 0; i < upgradeListItemDataList.Count; i++)
        {
            var upgradeListItemData = upgradeListItemDataList[i];
            var upgradeListItemObj = Instantiate(upgradeListItem);
            var upgradeListItemScript = upgradeListItemObj.GetComponent<UpgradeListItemScript>();

            upgradeListItemScript.title.text = upgradeListItemData.title;
            upgradeListItemScript.description.text = upgradeListItemData.description;
            // Float division gives the slider fraction; for example, level 3 / 9 ≈ 0.33. Without
            // the cast, integer division would give 0 for every level below 9.
            upgradeListItemScript.level.value = (float)upgradeListItemData.level / MAX_LEVEL;
            // Replaces the button's whole onClick event with the prepared one, so any listeners
            // set on the prefab's button are dropped.
            upgradeListItemScript.root.onClick = upgradeListItemData.buttonClickedEvent;
            upgradeListItemObj.transform.SetParent(content, false);
        }

        // 240 units per row, so ten rows give a height of 2400. The width delta is 0.
        content.sizeDelta = new Vector2(0.0f, 240 * upgradeListItemDataList.Count);

        statusText.text = "ID : " + MissionManagerScript.instance.user.displayName + " Cash : " + MissionManagerScript.instance.user.cash + "\n" +
                        "Booster : " + MissionManagerScript.instance.user.booster + " Medal : " + MissionManagerScript.instance.user.medal;

        // The red dot and its count appear only when itemBox is positive.
        if ( MissionManagerScript.instance.user.itemBox > 0 )
        {
            redDot.SetActive(true);
            // Concatenating with string.Empty turns the int count into text.
            redDotButtonText.text = string.Empty + MissionManagerScript.instance.user.itemBox;
        }
        else
        {
            redDot.SetActive(false);
        }

    }

    /// <summary>
    /// Posts idx and the selected row number as type. The coroutine handles the reply, so nothing
    /// here waits.
    /// </summary>
    private void upgradeProcess()
    {
        string url = "http://www.game-server.example/api/apiUpgrade";

        WWWForm form = new WWWForm();
        form.AddField( "idx", MissionManagerScript.instance.user.idx );
        form.AddField( "type", UpgradeManagerScript.instance.selectedUpgrade );

        // The request starts on construction. The coroutine belongs to this MonoBehaviour and
        // stops if the object is destroyed, for example on a scene change.
        WWW www = new WWW(url, form);
        StartCoroutine(waitForUpgradeProcess(www));
    }

    private IEnumerator waitForUpgradeProcess(WWW www)
    {
        yield return www;
        // Only transport errors take the else branch. A reply carrying a non-200 status still
        // reaches the JSON check.
        if (www.error == null)
        {
            jsonUpgradeProcess(www.text);
        }
        else
        {
            Debug.Log("waitForUpgradeProcess = " + www.error);
        }
    }

    private void jsonUpgradeProcess(string json)
    {
        ApiDefault jsonObject = JsonUtility.FromJson<ApiDefault>(json);

        // Success does not change user data locally; it re-fetches the user so new levels, cash
        // and medals come from the server.
        if ( jsonObject.status.code == 200 )
        {
            userProcess();
        }
        else
        {
            Debug.Log("jsonUpgradeProcess = " + json);
        }
    }

    /// <summary>
    /// Shared by onCreate and the upgrade success path. It always reads idx from the current user.
    /// </summary>
    private void userProcess()
    {
        string url = "http://www.game-server.example/api/apiUser";

        WWWForm form = new WWWForm();
        form.AddField( "idx", MissionManagerScript.instance.user.idx );

        WWW www = new WWW(url, form);
        StartCoroutine(waitForUserProcess(www));
    }

    private IEnumerator waitForUserProcess(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            jsonUserProcess(www.text);
        }
        else
        {
            Debug.Log("waitForUserProcess = " + www.error);
        }
    }

    private void jsonUserProcess(string json)
    {
        ApiUser jsonObject = JsonUtility.FromJson<ApiUser>(json);

        if (jsonObject.status.code == 200)
        {
            // The user must be replaced before createContentView runs, because every row and the
            // status text read MissionManagerScript.instance.user.
            MissionManagerScript.instance.user = jsonObject.user;
            createContentView();
        }
        else
        {
            Debug.Log("jsonUserProcess = " + json);
        }
    }
}
