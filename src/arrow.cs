/// <summary>
/// A paging arrow for a level-select screen, shared by a Next and a Back button. Start reads the
/// unlocked-level count from PlayerPrefs and fills each slot with its level number, star texture
/// and lock for the current page. A tap on Android, or a mouse click elsewhere, reaches ActionUp.
/// In the idle state ActionUp moves the shared page index within 0..4 and rebuilds the slots.
/// Update also runs an animation state machine: when an out animation ends it rebuilds the slots,
/// plays the matching in animation, and goes back to idle once that ends.
/// </summary>
[System.Serializable]
public class arrow : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D normal_texture;
	public UnityEngine.Texture2D selectr_texture;
	public UnityEngine.AudioSource audio_source;
	public int levelno = 1;
	/// <summary>
	/// Picks which branch of ActionUp runs; only Next instances react to Escape.
	/// </summary>
	public Arrow btn = Arrow.Next;

	public UnityEngine.GUITexture Portion_gui;

	public UnityEngine.Texture2D[] portion_Texture;

	public UnityEngine.GUITexture[] star_gui;

	public UnityEngine.Texture2D[] star_Texture;

	public UnityEngine.GUIText[] levelno_gui;

	/// <summary>
	/// Static, so both arrows and any reload of the scene share the same page; ActionUp keeps it
	/// within 0..4.
	/// </summary>
	[System.NonSerialized]
	public static int portion_no;

	/// <summary>
	/// Count of unlocked levels; Start overwrites the initial 10 from PlayerPrefs.
	/// </summary>
	[System.NonSerialized]
	public static int total_level_unlock = 10;

	/// <summary>
	/// Indexed in step with levelno_gui and star_gui, so all three need at least as many entries as
	/// levelno_gui.
	/// </summary>
	public UnityEngine.GameObject[] lock_;

	public UnityEngine.GameObject _level_window;

	/// <summary>
	/// Any state other than idle blocks paging in ActionUp until the in animation finishes.
	/// </summary>
	public Animation_status animation_Status = Animation_status.idle;

	/// <summary>
	/// Field used as the loop counter for the slot refresh in Update and ActionUp.
	/// </summary>
	private int level_index;
	
	public virtual void Start (){
		// Seeds the key on first run so exactly one level starts unlocked.
		if(!UnityEngine.PlayerPrefs.HasKey("Total_unlock_levels"))
			UnityEngine.PlayerPrefs.SetInt("Total_unlock_levels",1);
		
		total_level_unlock = UnityEngine.PlayerPrefs.GetInt("Total_unlock_levels");
		
		for(int i = 0;i<this.levelno_gui.Length;i++)
		{
			// Level number is slot + 1 + page × slots; with 10 slots, page 2, slot 0 shows level
			// 21.
			this.levelno_gui[i].text = (i+1+portion_no*this.levelno_gui.Length).ToString();
			// A level with no stored stars reads 0 from GetInt and shows star_Texture[0].
			this.star_gui[i].texture = this.star_Texture[UnityEngine.PlayerPrefs.GetInt("LevelStars" + (i+1+portion_no*this.levelno_gui.Length))];
			// Compares the zero-based level index; with total_level_unlock 1, only level 1 on page
			// 0 is open.
			if((portion_no*this.levelno_gui.Length+i)>=total_level_unlock)
			{   
				this.lock_[i].active = true;
				this.levelno_gui[i].gameObject.active = false;
			}
			else
			{
				this.lock_[i].active = false;
				this.levelno_gui[i].gameObject.active = true;
			}
		}
	}
	
	public virtual void play_btn_sound (){
	
	  		// A missing "sound" key reads 0, so sound stays off until it is set to 1.
	  		if(UnityEngine.PlayerPrefs.GetInt("sound")==1)
				this.audio_source.Play();
	}
	
	public virtual  void Update (){
		if(UnityEngine.Input.touchCount > 0)
		{ 
			for(int ct = 0;ct < UnityEngine.Input.touchCount;ct++)
			{ 
				// A touch that begins over the button highlights it and plays the click sound.
				if(UnityEngine.Input.GetTouch(ct).phase == UnityEngine.TouchPhase.Began)
				{ 
					if (this.guiTexture.HitTest(UnityEngine.Input.GetTouch(ct).position))
					{				   
						this.guiTexture.texture = this.selectr_texture;
						play_btn_sound();
					}  
				}
				// The action fires only if the touch is released over the button, but the texture
				// resets on every ended touch so the highlight never sticks.
				if(UnityEngine.Input.GetTouch(ct).phase == UnityEngine.TouchPhase.Ended)
				{ 
					if (this.guiTexture.HitTest(UnityEngine.Input.GetTouch(ct).position))
					{				   
						ActionUp();
					} 
					this.guiTexture.texture = this.normal_texture;
				}
			}
		}
		
		if(this.animation_Status == Animation_status.idle)
		{
			
		}
		else if(this.animation_Status == Animation_status.l_animation_in)
		{
			// Reaching idle here is what lets ActionUp page again.
			if(!this._level_window.animation.IsPlaying("selection_l_in"))
            {
                this.animation_Status =  Animation_status.idle;
            }
		}
		else if(this.animation_Status == Animation_status.l_animation_out)
		{
			// The slots are rebuilt while the window is off screen, then the in animation brings
			// the new page back.
			if(!this._level_window.animation.IsPlaying("selection_l_out"))
            {  
               for(this.level_index = 0;this.level_index<this.levelno_gui.Length;this.level_index++)
				{
					
					this.levelno_gui[this.level_index].text = (this.level_index+1+portion_no*this.levelno_gui.Length).ToString();
					this.star_gui[this.level_index].texture = this.star_Texture[UnityEngine.PlayerPrefs.GetInt("LevelStars" + (this.level_index+1+portion_no*this.levelno_gui.Length))];
					if((portion_no*this.levelno_gui.Length+this.level_index)>=total_level_unlock)
					{   
						this.lock_[this.level_index].active = true;
						this.levelno_gui[this.level_index].gameObject.active = false;
						// Locked slots also lose their text, not just their visibility.
						this.levelno_gui[this.level_index].text = string.Empty;
					}
					else
					{
						this.lock_[this.level_index].active = false;
						this.levelno_gui[this.level_index].gameObject.active = true;
					}
				}
                this._level_window.animation.Play("selection_l_in");
                this.animation_Status = Animation_status.l_animation_in;
            }
		}
		else if(this.animation_Status == Animation_status.r_animation_in)
		{
			 if(!this._level_window.animation.IsPlaying("selection_r_in"))
            {
                this.animation_Status =  Animation_status.idle;
            }
		}
		else if(this.animation_Status == Animation_status.r_animation_out)
		{
			if(!this._level_window.animation.IsPlaying("selection_r_out"))
            {
              for(this.level_index = 0;this.level_index<this.levelno_gui.Length;this.level_index++)
				{
					this.levelno_gui[this.level_index].text = (this.level_index+1+portion_no*this.levelno_gui.Length).ToString();
					this.star_gui[this.level_index].texture = this.star_Texture[UnityEngine.PlayerPrefs.GetInt("LevelStars" + (this.level_index+1+portion_no*this.levelno_gui.Length))];
					if((portion_no*this.levelno_gui.Length+this.level_index)>=total_level_unlock)
					{   
						this.lock_[this.level_index].active = true;
						this.levelno_gui[this.level_index].gameObject.active = false;
						this.levelno_gui[this.level_index].text = string.Empty;
					}
					else
					{
						this.lock_[this.level_index].active = false;
						this.levelno_gui[this.level_index].gameObject.active = true;
					}
				}
                this._level_window.animation.Play("selection_r_in");
                this.animation_Status = Animation_status.r_animation_in;
            }
		}
		
		if (this.btn==Arrow.Next)
		{
		    // Escape loads the main menu only on Android.
		    if(this.IsMobile())
		    {
		        if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		        {
		            UnityEngine.Application.LoadLevel("mainmenu");
		        }	        
		    }
		}
	}
	
	public virtual void OnMouseEnter (){
	  // Hover highlighting is for desktop only; on Android, touches are handled in Update.
	  if (!this.IsMobile())
	  {
	    this.guiTexture.texture = this.selectr_texture;
	  }
	}
	
	public virtual  void OnMouseExit (){
	  if (!this.IsMobile())
	  {
	    this.guiTexture.texture = this.normal_texture;
	  }
	}
	
	public virtual  void OnMouseUp (){
	   // Skipped on Android so a tap runs ActionUp only once, through the touch path in Update.
	   if (!this.IsMobile())
	  {
	   ActionUp();
	  }
	}
	
	public virtual  void ActionUp (){
	
		
		
		if(this.btn == Arrow.Next)
		{
			if(this.animation_Status == Animation_status.idle)
			{
				// Paging forward stops at page 4; from page 3 a press goes to 4, and at 4 nothing
				// changes.
				if(portion_no!=4)
				{
					if(portion_no<4)
					{
						portion_no++;
					}
					   
					   // portion_Texture must hold at least five entries, for pages 0 to 4.
					   this.Portion_gui.texture = this.portion_Texture[portion_no]; 
					
					for(this.level_index = 0;this.level_index<this.levelno_gui.Length;this.level_index++)
					{
						this.levelno_gui[this.level_index].text = (this.level_index+1+portion_no*this.levelno_gui.Length).ToString();
						this.star_gui[this.level_index].texture = this.star_Texture[UnityEngine.PlayerPrefs.GetInt("LevelStars" + (this.level_index+1+portion_no*this.levelno_gui.Length))];
						if((portion_no*this.levelno_gui.Length+this.level_index)>=total_level_unlock)
						{   
							this.lock_[this.level_index].active = true;
							this.levelno_gui[this.level_index].gameObject.active = false;
							this.levelno_gui[this.level_index].text = string.Empty;
						}
						else
						{
							this.lock_[this.level_index].active = false;
							this.levelno_gui[this.level_index].gameObject.active = true;
						}
					}
				}
			}	
		}
		else if(this.btn == Arrow.Back)
		{
			if(this.animation_Status == Animation_status.idle)
			{
				// Paging back stops at page 0.
				if(portion_no!=0)
				{
					if(portion_no>0)
					{
						portion_no--;
					}
					  this.Portion_gui.texture = this.portion_Texture[portion_no]; 
					
					for(this.level_index = 0;this.level_index<this.levelno_gui.Length;this.level_index++)
					{
						this.levelno_gui[this.level_index].text = (this.level_index+1+portion_no*this.levelno_gui.Length).ToString();
						this.star_gui[this.level_index].texture = this.star_Texture[UnityEngine.PlayerPrefs.GetInt("LevelStars" + (this.level_index+1+portion_no*this.levelno_gui.Length))];
						if((portion_no*this.levelno_gui.Length+this.level_index)>=total_level_unlock)
						{   
							this.lock_[this.level_index].active = true;
							this.levelno_gui[this.level_index].gameObject.active = false;
							this.levelno_gui[this.level_index].text = string.Empty;
						}
						else
						{
							this.lock_[this.level_index].active = false;
							this.levelno_gui[this.level_index].gameObject.active = true;
						}
					}
				}
			}
			
			
		}
	}
	
	public virtual  void getunlocklevels (){
		
	}
	
	public virtual  bool IsMobile (){
		// Only Android counts as mobile; every other platform uses the mouse handlers.
		return UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android;
	}

	public virtual void Main (){
	}

}

/// <summary>
/// Direction of an arrow button.
/// </summary>
public enum Arrow
{
	Next,
	Back
}

/// <summary>
/// In the l and r pairs, the out stage ends by rebuilding the slots and starting in, and in ends at
/// idle.
/// </summary>
public enum Animation_status
{
	idle,
	l_animation_in,
	l_animation_out,
	r_animation_in,
	r_animation_out
}
