/*
 * Runs a full-screen sound board with a Unity immediate-mode GUI, drawn in a fixed 1280x720 layout
 * that is scaled to the real screen. Three buttons each play a random clip from their own
 * Resources folder on a dedicated AudioSource, and a toggle starts or stops a looping background
 * track. Update animates button offsets, which also act as click debounces, and lowers the music
 * while any effect plays. A black overlay, whose alpha is driven by coroutines, fades in from
 * black at start and fades out before the app quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SndMachineScript : MonoBehaviour
{		
	public Texture2D backgroundTex;
	public Texture2D blackBlend;
	public Texture2D backBeatButt;
	public Texture2D backButtRect;
	public Texture2D exitButtRect;
	public Texture2D maleButt;
	public Texture2D femaleButt;
	public Texture2D sndButt;
	
	
	float scrWidth; // The screen dimensions
    float scrHeight;
	float scaleX;
    float scaleY;
	
	float butt01Y;
	float butt02Y;
	float sButt01Y;
	float sButt02Y;
	float sButt03Y;

	/// <summary>
	/// Opacity of the black overlay drawn last in OnGUI: 1 hides everything, 0 shows the scene.
	/// </summary>
	public float alpha01 = 1.0f;
	/// <summary>
	/// Tint alpha of the back-beat button: 0.5 while the loop is off, 1 while it is on (set each
	/// frame in Update).
	/// </summary>
	public float alpha02 = 0.5f;
	float scaleGame = 1.0f;
	
	public bool backBeatOn = false;
	
	public AudioClip backSndTyp_01;
	public AudioClip backSndTyp_02;
	public AudioClip backSndTyp_03;
	
    AudioSource musicBackAS ;
    AudioSource sndBase01 ;
    AudioSource sndBase02 ;
    AudioSource sndBase03 ;
	
	
	void Awake()
	{
		Cursor.visible = false;
		
		Screen.sleepTimeout = -1; // screen never sleeps
		
        scrWidth = Screen.width;
        scrHeight = Screen.height;
        // Float division against the 1280x720 design size: a 1920x1080 screen gives scaleX =
        // scaleY = 1.5.
        scaleX = scrWidth/1280;
        scaleY = scrHeight/720;		
	    alpha01 = 1.0f;
		
        // The music source and the three effect sources are separate so an effect can play over
        // the music and each effect button has its own channel.
        musicBackAS = gameObject.AddComponent<AudioSource>();
        musicBackAS.loop = true; 
		
        sndBase01 = gameObject.AddComponent<AudioSource>();
        sndBase02 = gameObject.AddComponent<AudioSource>();
        sndBase03 = gameObject.AddComponent<AudioSource>();
    }
	
	
	IEnumerator Start()
	{		
		Debug.Log("start hat begonnen");
				
		// alpha01 is already 1, so the screen stays black for this short delay before the fade
		// starts.
		yield return new WaitForSeconds(0.16f);
		StartCoroutine(BlendDownBlack());
	}
		

 	void Update()
	{
		// Offsets are set when a button is clicked and sink back to 0 here, pushing the button
		// down briefly; OnGUI ignores clicks until the offset is exactly 0. At 32 units/s, butt01Y
		// = 3 takes about 0.09 s; at 62 units/s, 10 takes about 0.16 s.
		if (butt01Y > 0) // GUI buttons
		{
			butt01Y -= 32 * Time.deltaTime;
			// Clamps at 0 so an overshoot on a long frame ends exactly at 0, which the click
			// checks rely on.
			butt01Y = Mathf.Clamp(butt01Y, 0, butt01Y);
		}
		if (butt02Y > 0)
		{
			butt02Y -= 32 * Time.deltaTime;
			butt02Y = Mathf.Clamp(butt02Y, 0, butt02Y);
		}
		if (sButt01Y > 0)
		{
			sButt01Y -= 62 * Time.deltaTime;
			sButt01Y = Mathf.Clamp(sButt01Y, 0, sButt01Y);
		}
		if (sButt02Y > 0)
		{
			sButt02Y -= 62 * Time.deltaTime;
			sButt02Y = Mathf.Clamp(sButt02Y, 0, sButt02Y);
		}
		if (sButt03Y > 0)
		{
			sButt03Y -= 62 * Time.deltaTime;
			sButt03Y = Mathf.Clamp(sButt03Y, 0, sButt03Y);
		}
		
		// Music drops to half volume whenever any effect source is playing and returns to full
		// volume when all are silent.
		if (sndBase01.isPlaying || sndBase02.isPlaying || sndBase03.isPlaying) // music ducking
		{
			musicBackAS.volume = 0.5f;
		}
		else
		{
		    musicBackAS.volume = 1f; 
		}
		
		if (!backBeatOn)
		{
		   alpha02 = 0.5f;
		}
		else
		{
		   alpha02 = 1f;
		}		
	}
	
	

	void OnGUI() // GUI
	{		
		GUI.depth = 1;
	    Matrix4x4 oldGUIMatrix = GUI.matrix;
        // Scales all following GUI coordinates from the origin so the 1280x720 rectangles fill the
        // actual screen.
        GUIUtility.ScaleAroundPivot(new Vector2(scaleX, scaleY), new Vector2(0f, 0f));
		GUI.BeginGroup(new Rect(0, 0, 1280, 720));
				
		GUI.DrawTexture(new Rect(0, 0, 1280, 280), backgroundTex);
				
		// Clearing the skin backgrounds leaves only the button textures visible.
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = null;
		GUI.skin.button.normal.background = null;
		
		GUI.DrawTexture(new Rect(384, 582, 512, 128), backButtRect); // back beat rect background

		GUI.color = new Color(1, 1, 1, alpha02); // back beat button and function
		// GUI.Button runs before the offset test, so the button is always drawn, but a click
		// during its press animation is ignored.
		if (GUI.Button(new Rect(384, 620 + butt01Y, 512, 64), backBeatButt) && butt01Y == 0)
		{
           butt01Y = 3;
		   if (backBeatOn)
		   {
               backBeatOn = false;
		   }
		   else
		   {
               backBeatOn = true;
               // Only turning the loop on starts a coroutine; turning it off just clears
               // backBeatOn, which MusicSoundLoop polls to stop.
               StartCoroutine(MusicSoundLoop());
		   }
		}				
		
		GUI.color = new Color(1,1,1,1);
						
		// The width shrinks with the offset: 197 at rest, 194 right after a click (200 - (3 +
		// 3*10/10)).
		if (GUI.Button(new Rect(230, 320 + sButt01Y, 200 - (3 + 3 * sButt01Y / 10), 200), maleButt) && sButt01Y == 0) // sound 01 button and function
		{
           sButt01Y = 10;
           StartCoroutine(MaleSoundFX());
		}	
		
		if (GUI.Button(new Rect(540, 320 + sButt02Y, 200 - (3 + 3 * sButt02Y / 10), 200), femaleButt) && sButt02Y == 0) // sound 02 button and function
		{
           sButt02Y = 10;
           StartCoroutine(FemaleSoundFX());
		}	
				
		if (GUI.Button(new Rect(850, 320 + sButt03Y, 200 - (3 + 3 * sButt03Y / 10), 200), sndButt) && sButt03Y == 0) // sound 03 button and function
		{
           sButt03Y = 10;
           StartCoroutine(SoundFX());
		}	
		
		if (GUI.Button(new Rect(1180, 20, 80, 80), exitButtRect)) // exit button and function
		{
           StartCoroutine(ExitGame());
		}	
		
		GUI.color = new Color(1,1,1,alpha01);
		// Drawn after every other control so it covers the whole layout at the current alpha01.
		GUI.DrawTexture(new Rect(0, 0, 1280, 720), blackBlend); // black blend for blend in/out effect
		
		GUI.EndGroup();
	    GUI.matrix = oldGUIMatrix;
	}
	
	
	
	IEnumerator BlendDownBlack()
	{		
		float theTime = Time.time;
		while(alpha01 != 0.0f)
	    {	
		   // The from value is the current alpha, so each frame eases further toward 0. Once 1.5 s
		   // have passed, the ratio reaches 1, SmoothStep returns exactly 0 and the loop ends.
		   alpha01 = Mathf.SmoothStep(alpha01, 0.0f, (Time.time - theTime) / 1.5f);
		   alpha01 = Mathf.Clamp(alpha01, 0.0f, 1.0f);
		   yield return new WaitForEndOfFrame();
	    }
	}
	
	
	
	IEnumerator ExitGame()
	{		
		float theTime = Time.time;
		// The listener is removed before the 0.5 s fade, so the fade to black happens in silence.
		Destroy(GetComponent<AudioListener>());
		while(alpha01 != 1.0f)
	    {	
		   alpha01 = Mathf.SmoothStep(alpha01, 1.0f, (Time.time - theTime) / 0.5f);
		   alpha01 = Mathf.Clamp(alpha01, 0.0f, 1.0f);
		   yield return new WaitForEndOfFrame();
	    }
		musicBackAS.Stop();
		
		// Waits one more frame so the fully black overlay is drawn before quitting.
		yield return new WaitForEndOfFrame();
	    QuitApp(); // QUIT APP !!!
	}
	

	void QuitApp()
	{
        Application.Quit();
	}
	
	
	
	IEnumerator MusicSoundLoop()
	{
		// The integer Range excludes the upper bound, so r is 1, 2 or 3, one per background clip.
		int r = Random.Range(1, 4);
		if (r == 1)
		{
		   musicBackAS.clip = backSndTyp_01;	
		}
        if (r == 2)
		{
		   musicBackAS.clip = backSndTyp_02;
		}
		if (r == 3)
		{
		   musicBackAS.clip = backSndTyp_03;
		}
		musicBackAS.Play();
		
	    // Keeps the track playing until the toggle clears backBeatOn, checking once per frame.
	    while(backBeatOn)
        {
		   yield return new WaitForEndOfFrame();	
		}
	    musicBackAS.Stop();	
	}
	
	
	
	IEnumerator SoundFX()
	{
		// A click while this source is still playing does nothing, so effects on the same button
		// never overlap or cut each other off.
		if (!sndBase03.isPlaying)
		{
			// r is 1 to 7 and selects the clip with the matching number in the Snd folder; the
			// female and male versions below do the same with their own source and folder.
			int r = Random.Range(1, 8);
			if (r == 1)
			{
			   sndBase03.clip = Resources.Load<AudioClip>("Snd/Snd_01");	
			}
	        if (r == 2)
			{
			   sndBase03.clip = Resources.Load<AudioClip>("Snd/Snd_02");	
			}
			if (r == 3)
			{
			   sndBase03.clip = Resources.Load<AudioClip>("Snd/Snd_03");	
			}
			if (r == 4)
			{
			   sndBase03.clip = Resources.Load<AudioClip>("Snd/Snd_04");	
			}
			if (r == 5)
			{
			   sndBase03.clip = Resources.Load<AudioClip>("Snd/Snd_05");	
			}
			if (r == 6)
			{
			   sndBase03.clip = Resources.Load<AudioClip>("Snd/Snd_06");	
			}
			if (r == 7)
			{
			   sndBase03.clip = Resources.Load<AudioClip>("Snd/Snd_07");	
			}
			sndBase03.Play();

			// Holding the coroutine until playback ends keeps isPlaying true for the whole clip,
			// which drives the ducking in Update.
			while(sndBase03.isPlaying)
		    {
		       yield return new WaitForEndOfFrame();	
		    }
			sndBase03.Stop();
		}
        yield return null;	
	}
	
	
	IEnumerator FemaleSoundFX()
	{
		if (!sndBase02.isPlaying)
		{
			int r = Random.Range(1, 8);
			if (r == 1)
			{
			   sndBase02.clip = Resources.Load<AudioClip>("Fem/Snd_01");	
			}
	        if (r == 2)
			{
			   sndBase02.clip = Resources.Load<AudioClip>("Fem/Snd_02");	
			}
			if (r == 3)
			{
			   sndBase02.clip = Resources.Load<AudioClip>("Fem/Snd_03");	
			}
			if (r == 4)
			{
			   sndBase02.clip = Resources.Load<AudioClip>("Fem/Snd_04");	
			}
			if (r == 5)
			{
			   sndBase02.clip = Resources.Load<AudioClip>("Fem/Snd_05");	
			}
			if (r == 6)
			{
			   sndBase02.clip = Resources.Load<AudioClip>("Fem/Snd_06");	
			}
			if (r == 7)
			{
			   sndBase02.clip = Resources.Load<AudioClip>("Fem/Snd_07");	
			}
			sndBase02.Play();

			while(sndBase02.isPlaying)
		    {
		       yield return new WaitForEndOfFrame();	
		    }
			sndBase02.Stop();
		}
        yield return null;	
	}
	
	
	IEnumerator MaleSoundFX()
	{
		if (!sndBase01.isPlaying)
		{
			int r = Random.Range(1, 8);
			if (r == 1)
			{
			   sndBase01.clip = Resources.Load<AudioClip>("Male/Snd_01");	
			}
	        if (r == 2)
			{
			   sndBase01.clip = Resources.Load<AudioClip>("Male/Snd_02");	
			}
			if (r == 3)
			{
			   sndBase01.clip = Resources.Load<AudioClip>("Male/Snd_03");	
			}
			if (r == 4)
			{
			   sndBase01.clip = Resources.Load<AudioClip>("Male/Snd_04");	
			}
			if (r == 5)
			{
			   sndBase01.clip = Resources.Load<AudioClip>("Male/Snd_05");	
			}
			if (r == 6)
			{
			   sndBase01.clip = Resources.Load<AudioClip>("Male/Snd_06");	
			}
			if (r == 7)
			{
			   sndBase01.clip = Resources.Load<AudioClip>("Male/Snd_07");	
			}
			sndBase01.Play();

			while(sndBase01.isPlaying)
		    {
		       yield return new WaitForEndOfFrame();	
		    }
			sndBase01.Stop();
		}
        yield return null;	
	}
}
