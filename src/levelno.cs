/*
 * A level-select button that highlights and plays a click sound on hover or touch, and on release
 * works out its level from its own offset and the current page. If that level is within the
 * unlocked count, it shows a loading window and loads the game scene. The unlock count and chosen
 * level are static, so they are shared by every instance and outlive the scene load.
 */
using UnityEngine;

[System.Serializable]
public class levelno : MonoBehaviour
{
    public Texture2D normal_texture;
    public Texture2D selectr_texture;
    public GUITexture btn_gui;
    public AudioSource audio_source;

    /// <summary>
    /// Offset of this button within a page of 16 levels.
    /// </summary>
    public int ae = 1;
    
    [System.NonSerialized]
    public static int level_no;
    public GameObject Loading_window;
    
    [System.NonSerialized]
    public static int total_level_unlock = 10;
    
    public virtual void Start ()
    {
        getunlocklevels();
    }

    public virtual void play_btn_sound ()
    {
        // The sound plays only when the saved "sound" preference is exactly 1; a missing key reads
        // as 0.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            audio_source.Play();
        }
    }

    public virtual void Update ()
    {
        if (Input.touchCount > 0)
        {
            int i = 0;
            while (i < Input.touchCount)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
                {
                    // This button's own level, counted as in ActionUp, decides whether it is locked.
                    if (ae + (arrow.portion_no * 16) <= total_level_unlock)
                    {
                        btn_gui.texture = selectr_texture;
                        play_btn_sound();
                    }
                }
                if (touch.phase == TouchPhase.Ended && level_no <= total_level_unlock)
                {
                    if (guiTexture.HitTest(touch.position))
                    {
                    }
                    btn_gui.texture = normal_texture;
                }
                ++i;
            }
        }
    }

    public virtual void OnMouseEnter ()
    {
        // On Android, input goes through the touch loop in Update, so hover feedback is skipped
        // here.
        if (!IsMobile())
        {
            btn_gui.texture = selectr_texture;
            play_btn_sound();
        }
    }

    public virtual void OnMouseExit ()
    {
        if (!IsMobile())
        {
            btn_gui.texture = normal_texture;
        }
    }

    public virtual void OnMouseUp ()
    {
        ActionUp();
    }

    public virtual void ActionUp ()
    {
        // For example, ae 5 on page portion_no 2 gives 5 + 32 = 37, which loads only if
        // total_level_unlock is at least 37.
        level_no = ae + (arrow.portion_no * 16);
        Debug.Log("levelno= " + level_no);
        if (level_no <= total_level_unlock)
        {
            Loading_window.active = true;
            Debug.Log("levelno  d= " + level_no);
            Application.LoadLevel("final 26");
        }
    }

    /// <summary>
    /// Runs from Start, so the unlock count is read once when the button starts.
    /// </summary>
    public virtual void getunlocklevels ()
    {
        // A key not yet saved reads as 1, the count that arrow seeds, whichever Start runs first.
        total_level_unlock = PlayerPrefs.GetInt("Total_unlock_levels", 1);
    }

    public virtual bool IsMobile ()
    {
        return Application.platform == RuntimePlatform.Android;
    }

}
