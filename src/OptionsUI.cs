/*
 * Drives the options screen. ShowUI activates it, refreshes the buttons and slides the shop panel
 * in from x = -500 over 0.4 seconds. OptionsHide slides the panel back and returns to the core UI
 * after that same 0.4 seconds. UpdatePanel sets the purchase and restore buttons from the in-app
 * handlers' purchasing and restoring flags, and it shows the score. The sound and music methods
 * only swap sprite names from the sound manager's current state.
 */
using UnityEngine;
using System.Collections;

public class OptionsUI : UIMaster 
{
    public Transform shopPanel;

    // UI options
    public UISprite musicSprite;
    public UISprite soundSprite;
    public UILabel purchaseText;
    public UIButton restoreButton;
    public UIButton purchaseButton;
    public UIButton gameCenterButton;
    public UILabel scoreText;

    public override void ShowUI()
    {
        panel.gameObject.SetActive(true);
        UpdatePanel();

        // The x position is reset first so the slide always starts from -500, even if a previous
        // tween left it elsewhere.
        shopPanel.localPosition = new Vector3(-500f, shopPanel.localPosition.y, shopPanel.localPosition.z);
        TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(0f, shopPanel.localPosition.y, shopPanel.localPosition.z));
    }

    public override void UpdatePanel()
    {
        // Reads the purchasing flag from the Amazon handler on Amazon builds and from the Android
        // handler otherwise.
        if (IsAmazonBuild() ? GetGameManager().inAppAmazon.purchasing : GetGameManager().inAppAndroid.purchasing)
        {
            purchaseButton.isEnabled = false;
        } else
        {
            purchaseButton.isEnabled = true;
        }

        if (GetGameManager().inApp.restoring)
        {
            restoreButton.isEnabled = false;
        } else
        {
            restoreButton.isEnabled = true;
        }

        if (GetGameManager().AdvertsRemoved())
        {
            // Once adverts are removed, the purchase button stays disabled whatever the purchasing
            // flag said.
            purchaseButton.isEnabled = false;
            purchaseText.text = "You've purchased the Golden Crown. Enjoy x2 gold and no ads.";
        }

        scoreText.text = "SCORE: " + GetLevelManager().GetScore().ToString("N0");

        // These run last, so the restore and game centre buttons end up disabled whatever the
        // checks above set.
        restoreButton.isEnabled = false;
        gameCenterButton.isEnabled = false;
    }

    public void OptionsHide()
    {
        TweenPosition.Begin(shopPanel.gameObject, 0.4f, new Vector3(-500f, shopPanel.localPosition.y, shopPanel.localPosition.z));
        StartCoroutine(HideIEnumerator());
    }

    IEnumerator HideIEnumerator()
    {
        // Waits the length of the slide-out before switching back to the core UI.
        yield return new WaitForSeconds(0.4f);
        GetUIManager().ShowCoreUI();
    }

    // More Settings
    public void UpdateSoundButton()
    {
        if (GetSoundManager().IsSoundOn())
        {
            soundSprite.spriteName = "SoundOn";
        } else
        {
            soundSprite.spriteName = "SoundOff";
        }
    }

    public void UpdateMusicButton()
    {
        if (GetSoundManager().IsMusicOn())
        {
            musicSprite.spriteName = "MusicOn";
        } else
        {
            musicSprite.spriteName = "MusicOff";
        }
    }
}
