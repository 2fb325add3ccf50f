/*
 * Drives a mode picker whose choice and unlocks persist in PlayerPrefs: "Mode" holds the selected
 * index, and UnlockA to UnlockE mark modes 0 to 4 as unlocked. masks and choices are parallel
 * arrays indexed by mode id, with a mask covering each locked mode and a choice marker shown for
 * the selected one. Unlocking runs through ClickUnlock, which stores the id, and then AdsUnlock,
 * which hands two callbacks to RecordingController.rc.PlayerAds.
 */
using UnityEngine;

public class ModePanel : MonoBehaviour
{
    public GameObject[] masks;
    public GameObject[] choices;
    public GameObject AdsPanel;

    int unlockID;


    void Start()
    {
        foreach(var x in masks)
        {
            x.SetActive(true);
        }
        foreach(var x in choices)
        {
            x.SetActive(false);
        }
        // Start indexes masks 0 to 4 and choices by the saved mode, so masks needs at least five
        // entries; UnlockA defaults to 1, which leaves mode 0 open when nothing is saved.
        choices[PlayerPrefs.GetInt("Mode", 0)].SetActive(true);
        if(PlayerPrefs.GetInt("UnlockA", 1) == 1)
        {
            masks[0].SetActive(false);
        }
        if(PlayerPrefs.GetInt("UnlockB", 0) == 1)
        {
            masks[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("UnlockC", 0) == 1)
        {
            masks[2].SetActive(false);
        }
        if (PlayerPrefs.GetInt("UnlockD", 0) == 1)
        {
            masks[3].SetActive(false);
        }
        if (PlayerPrefs.GetInt("UnlockE", 0) == 1)
        {
            masks[4].SetActive(false);
        }
    }

    public void ClickUnlock(int id)
    {
        // Stored in a field because AdsUnlock runs later from the ads panel and reads it there.
        unlockID = id;
        AdsPanel.SetActive(true);
    }

    public void ChoiceModel(int id)
    {
        foreach (var x in choices)
        {
            x.SetActive(false);
        }
        PlayerPrefs.SetInt("Mode", id);
        choices[id].SetActive(true);
    }


    /// <summary>
    /// The first callback records the unlock for unlockID, selects that mode and removes its mask,
    /// while the second only closes the panel; an id outside 0 to 4 sets no key in the switch.
    /// </summary>
    public void AdsUnlock()
    {
        RecordingController.rc.PlayerAds(()=>{
            switch (unlockID)
            {
                case 0:
                    PlayerPrefs.SetInt("UnlockA", 1);
                    break;
                case 1:
                    PlayerPrefs.SetInt("UnlockB", 1);
                    break;
                case 2:
                    PlayerPrefs.SetInt("UnlockC", 1);
                    break;
                case 3:
                    PlayerPrefs.SetInt("UnlockD", 1);
                    break;
                case 4:
                    PlayerPrefs.SetInt("UnlockE", 1);
                    break;
            }
            foreach (var x in choices)
            {
                x.SetActive(false);
            }
            PlayerPrefs.SetInt("Mode", unlockID);
            print("ID" + PlayerPrefs.GetInt("Mode", 0));
            choices[unlockID].SetActive(true);
            masks[unlockID].SetActive(false);
            AdsPanel.SetActive(false);
        },()=>{
            AdsPanel.SetActive(false);
        });
    }


    public void CloseUnlock()
    {
        
        AdsPanel.SetActive(false);
    }
}
