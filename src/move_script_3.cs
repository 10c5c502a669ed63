using UnityEngine;

/// <summary>
/// Drives the helicopter from keys, tweens rotor speed and audio pitch on start and stop, and draws
/// the HUD; engineStatus runs 0 off, 1 warmup, 2 running, 3 cooldown.
/// </summary>
public class move_script_3 : MonoBehaviour
{
    public GameObject heli; // Main Parent
    public GameObject rotor; //Rotors
    public GUISkin Skin;	//GUI Skin
    public float maxRotationSpeed = 2500; // Max Rotor Rotor Speed
    public LensFlare[] flares = new LensFlare[2]; // Engine Fire

    private float CollectiveHeight; // Collective Hud
    private float collective = 50f;			
    private float maxCollective = 100f;	
    
    private float colSpeed; // Collective Height Offset

    private float pitch; //Pitch Rotation
    private float pitchHeight; // Pitch Height
    private float heliSpeed; // Forwards Speed
    private float drag; // Air Resistance
    private float maxPitch = 100f;

    private float roll; // Roll Rotation
    private float rollHeight; //Roll Height
    private float maxroll;	
    private float helirollSpeed; // Lateral Roll Speed

    public Texture2D hb_bg; // Health Bar Background Texture
    public Texture2D hb_fg; // Health Bar Foreground Texture
    private float health = 100f;			//Player Health Total	
    private float MaxHealth = 100f;		// Player Max Health
    private float healthBarHeight; // Health Bar Height

    public Texture2D height_bg; // Height Bar Background Texture
    public Texture2D height_fg; // Height Bar Foreground Texture
                                
    public float maxHeight = 100f; // Max Flight Height (Y Axis)
    private float curHeight; // Current Height (Y Axis)
    private float heightBarHeight; // Height Bar Height
    private RaycastHit hit; //Raycast Check State

    private float rotationSpeed; // Current Rotor Rotation Speed
    private int engineStatus = 0; // Engine States
    private bool engineReady = false; // Engine Ready for Flight Controls
    
    private float volPitch; // Engine Volume
    private float maxVolPitch = 1;
    private bool engineOn = false;//Check if Engine has Started

    void startHeli() // Engine Acceleration
    {	//Iterate Rotor Speed
        // Tweens rotor speed from its current value, so a restart begins from the current spin;
        // MaxRot only runs once the full 30 seconds finish, and flight controls stay locked until
        // then.
        iTween.ValueTo( gameObject, iTween.Hash( 
            "easetype", "easeInCubic", 
            "from", rotationSpeed, 
            "to", maxRotationSpeed,
            "time", 30f,
            "oncomplete", "MaxRot",
            "onupdate", "UpdSpeed",
            "onupdateparams", maxRotationSpeed
            ) );

        //Iterate Rotor Pitch
        iTween.ValueTo( gameObject, iTween.Hash( 
            "easetype", "easeInSine", 
            "from", volPitch, 
            "to", maxVolPitch,
            "time", 30f,
            "onupdate", "UpdPitch",
            "onupdateparams", maxRotationSpeed
            ) );
    }


    void engineOff()  // Engine Deceleration
    {	//iterate Rotor Speed
        // Winds down from the current speed over 30 seconds; engineStop sets the status back to 0
        // only when this tween completes.
        iTween.ValueTo( gameObject, iTween.Hash( 
            "easetype", "easeOutCubic", 
            "from", rotationSpeed, 
            "to", 0f,
            "time", 30f,
            "oncomplete", "engineStop", 
            "onupdate", "UpdSpeed",
            "onupdateparams", maxRotationSpeed
            ) );
        
        //Iterate Rotor Pitch
        iTween.ValueTo( gameObject, iTween.Hash( 
            "easetype", "easeOutSine", 
            "from", volPitch, 
            "to", 0f,
            "time", 30f,
            "onupdate", "UpdPitch",
            "onupdateparams", maxRotationSpeed
            ) );
    }

    void MaxRot() // When Engine Starts
    {
        // Reaching full rotor speed is the only place engineReady becomes true.
        engineStatus = 2;
        engineReady = true;
    }

    void engineStop() // When Engine Stops
    {
        engineStatus = 0;	
    }
    
    public void UpdSpeed(float val) // Update Rotor Speed
    {		
        rotationSpeed = val;
    }

    public void UpdPitch(float val) // Update Rotor Engine Pitch
    {
        volPitch = val;
    }

    
    public void SetMaxSpeed(float val) // Update Max Rotor Rotation Speed
    {		
        maxRotationSpeed = val;
    }

    void Update()
    {
        // Rotation is in degrees per second, so at 2500 the rotor turns about seven times a
        // second.
        rotor.transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime); // Rotate Rotor		
        heli.audio.pitch = volPitch; // Apply Rotor Audio Pitch
        //Engine On
        if (Input.GetKeyUp(KeyCode.E) && engineOn == false)
        {
            // The E key only starts the engine while it is off, so holding or repeating it does
            // not restart the tweens.
            engineStatus =1;
            iTween.Stop(gameObject); // End Any Cooldown Tweens
            startHeli();
            engineOn = true;
            flares[0].enabled = true;
            flares[1].enabled = true;
        }
        //Engine Off
        if (Input.GetKeyUp(KeyCode.Q) && engineOn == true && curHeight < 1.0f)
        {
            engineStatus = 3;
            iTween.Stop(gameObject); // End Any Warmup Tweens
            engineOff();
            engineOn = false;
            engineReady = false;
            flares[0].enabled = false;
            flares[1].enabled = false;
        }
        
        // --- Flight Controls ---
        if (Input.GetKey(KeyCode.W) && engineReady)  // Roll Backwards
        {            
            heli.transform.Rotate(Vector3.right * 10 * Time.deltaTime);     
        }
        
        
        if (Input.GetKey(KeyCode.S) && engineReady)  // Roll Forwards
        {
            heli.transform.Rotate(-Vector3.right * 10 * Time.deltaTime); 
        }

        if (engineReady)
        {
            // Euler angles come back in 0 to 360, so a nose-up tilt reads as values just under
            // 360, not as negatives.
            pitch = heli.transform.eulerAngles.x; // Check X Axis Rotation
            if ((pitch > 0) && (pitch < 90))
            {	//calculate forwards speed			
                // Peaks at 45 degrees: pitch 45 adds 0.6 per frame, pitch 0 or 90 adds 0; beyond
                // 90 degrees from 45 the term turns negative.
                heliSpeed = heliSpeed + (60 - (Mathf.Abs(((pitch-45) / 0.75f)))) / 100;
                // Only the forward limit is clamped here; heliSpeed is never clamped below -40 in
                // this branch.
                if (heliSpeed > 40) // Clamp To Max Forwards Speed
                {					
                    heliSpeed = 40;
                }
            }
            else if ((pitch > 180) && (pitch < 360))
            {	//caluculate backwards speed					
                // Uses 405 (360 + 45) so that readings near 360 work like small negative angles:
                // at 315 the gain is -0.6, at 360 it is 0.
                heliSpeed = heliSpeed + (60 - Mathf.Abs(((pitch-405) / 0.75f))) / 100;
                if (heliSpeed < -40)  //Clamp To Max Backwards Speed
                {
                    heliSpeed = -40;
                }	
            }
            // Apply Air Resistance
            drag = 0.60205f*(heliSpeed * heliSpeed)*0.004f*1.0f; // Flat plate area of Float is 4m*2 
                                                                 // (air density)time steps
        
            if (heliSpeed < 0)
            {  // Apply Backwards Force
  
                // Drag works against the motion, so it is added going backwards and taken off going
                // forwards; both branches then move by heliSpeed along local forward.
                heliSpeed = heliSpeed + drag;
                heli.transform.Translate(-Vector3.forward * -heliSpeed * Time.deltaTime);
 
            }
            else
            {  // Apply Forwards Force
                heliSpeed = heliSpeed - drag;
                heli.transform.Translate(Vector3.forward * heliSpeed * Time.deltaTime);
            }
        }
        else
        {
            // Speed resets every frame the engine is not ready, so no momentum carries over a
            // restart.
            heliSpeed = 0; //End All Movement When Engine not Ready
        }

        if (Input.GetKey(KeyCode.A)  && engineReady) // Roll Left
        {                         
            heli.transform.Rotate(Vector3.forward * 10 * Time.deltaTime);
        }
        
        if (Input.GetKey(KeyCode.D) && engineReady) // Roll Right
        {                 
            heli.transform.Rotate(-Vector3.forward * 10 * Time.deltaTime);
        }

        if (engineReady)
        {
            roll = heli.transform.eulerAngles.z; // Check Z Axis Rotation
            if ((roll > 0) && (roll < 90))
            { // Calculate Right Speed					
                // Same curve as pitch: roll 45 gives +0.6 per frame.
                helirollSpeed = helirollSpeed + (60 - (Mathf.Abs(((roll-45) / 0.75f)))) / 100;
                if (helirollSpeed > 40)
                {					
                    helirollSpeed = 40; // Clamp To Max Right Speed
                }
            }
            else if ((roll > 180) && (roll < 360))
            {	//Calculate Left Speed						
                helirollSpeed = helirollSpeed + (60 - Mathf.Abs(((roll-405) / 0.75f))) / 100;
                if (helirollSpeed < -40)
                {
                    helirollSpeed = -40; //Clamp To Max Left
                }	
            }
            if (helirollSpeed < 0)
            {  //Apply Left Force
                // Translation runs opposite to helirollSpeed in both branches, and the yaw is
                // scaled by forward speed, so there is no turn while hovering.
                heli.transform.Translate(-Vector3.right * helirollSpeed * Time.deltaTime);
                heli.transform.Rotate(-Vector3.up * ((helirollSpeed/15) 
                                                            * (heliSpeed/22)) * Time.deltaTime);
            }
            else
            { //Apply Right Force
                heli.transform.Translate(Vector3.right * -helirollSpeed * Time.deltaTime);
                heli.transform.Rotate(Vector3.up * (-(helirollSpeed/15) 
                                                            * (heliSpeed/22)) * Time.deltaTime);

            }
        }
        else
        {
            helirollSpeed = 0; // End All movement When Engine not Ready
        }

        // --- End Flight Controls ---
        
        // Rotation Controls
        if (Input.GetKey(KeyCode.Z) && engineReady)
        {                 
            heli.transform.Rotate(-Vector3.up  * 20 * Time.deltaTime);
        }
        
        if (Input.GetKey(KeyCode.C) && engineReady)
        {                 
            heli.transform.Rotate(Vector3.up  * 20 * Time.deltaTime);
        }
        // Collective
        if (Input.GetKey(KeyCode.LeftShift) && engineOn && (collective < maxCollective))
        {                 
            // Steps 20 a second; the clamps below keep it in 0 to 100.
            collective = collective + (20 * Time.deltaTime);
        }
        
        if (Input.GetKey(KeyCode.LeftControl) && engineOn && (collective > 0))
        {                 
            collective = collective - (20 * Time.deltaTime);
        }        
        
        //Clamp Collective
        if (collective < 0)
        {
            collective = 0;
        }

        if (collective > maxCollective)
        {
            collective = maxCollective;
        }//End Collective Clamp

        if (engineReady)
        {
            // Maps 0..100 to -10..10; collective 50 is a hover, 75 climbs at 5 units a second.
            float colCalc = (collective/5) - 10; // Reduces Collective Max to (-10 - 10)
            colSpeed = Mathf.Abs(colCalc); //Sets Move Offset in Y Axis
            if (collective > 50)
            { //Check if Collective > 50, up=Yes, down=No

                // Height is checked against the previous frame's ray, so the craft can pass
                // maxHeight by one frame's step.
                if (curHeight <= maxHeight) // Only Apply Force if Current Height < Max Height
                {
                    heli.transform.position +=  heli.transform.up * (colSpeed * Time.deltaTime);
                }
            }
            else
            { //Check if Collective < 50, up=Yes, down=No
                if (curHeight > colSpeed * Time.deltaTime) // Only Apply Force if Height Stays > 0
                {
                    heli.transform.position -=  heli.transform.up * (colSpeed * Time.deltaTime);
                }
            }
        }

        // curHeight keeps its old value when the ray hits nothing.
        if (Physics.Raycast(heli.transform.position, heli.transform.TransformDirection(Vector3.down), out hit,
            Mathf.Infinity)) //Check Y Axis Translation
        {
            curHeight = hit.distance; //Set Height Y Axis Checking
        }    
        
        // The height is negative so the bar grows upward from its bottom edge in OnGUI.
        heightBarHeight = ((-Screen.height + 30) * (curHeight/maxHeight)); // Set Height Bar Current Height

        healthBarHeight = ((-Screen.height + 30) *(health/MaxHealth));  //Set Health Bar Current Health
        

        // Collective 0 places the slider at three quarters of the screen height and 100 near the
        // middle.
        CollectiveHeight = ((-(Screen.height/2) + 6) * (collective/maxCollective)) + ((Screen.height/4)*3); //Set hud collective height

        // Tests roll instead of pitch, so this branch also catches pitch values at or above 90
        // that are below 90 only after 270 is subtracted later.
        if ((pitch < 90) && (roll >= 0)) // Check if Pitch < 90
        {
            maxPitch = 90;
            pitchHeight = -(((Screen.height/4) + 6)*(pitch/maxPitch)) + ((Screen.height/4)*2); //Set hud pitch height
        }
        else if ((pitch < 360) && (pitch > 270))
        {
            maxPitch = 90;
            // Brings 270..360 down to 0..90 so the same 90-degree scale can be used; pitch is
            // overwritten here until the next frame reads it again.
            pitch = pitch - 270;
            pitchHeight = (((Screen.height/4) + 6)*(-(pitch)/maxPitch)) + ((Screen.height/4)*3); //Set hud pitch height	
        }

        if (roll < 90 && roll >= 0) //Check if Roll < 90
        {
            maxroll = 90;			
            rollHeight = -((((Screen.width)/6)*(roll/maxroll))) + (((Screen.width)/6)*3); //Set hud Roll height
        }
        else if ((roll < 360) && (roll > 270))
        {
            maxroll = 90;	
            roll = roll - 270;		
            rollHeight = ((((Screen.width)/6)*(-(roll)/maxroll))) + (((Screen.width)/6)*4); //Set hud Roll height
        }	
    }

    void OnGUI()
    {
        GUI.skin = Skin;	//Set GUI Skin
        
        GUILayout.BeginArea(new Rect((Screen.width/2) - 100, 10, 200, 300)); // Heli Status box
        //Get Collective and RPM
        float collectiveReadout = collective - 50; // Easier Collective reading
        // RPM shown is half the rotor speed in degrees per second.
        float rpmReadout = rotationSpeed / 2; // Easier Rotor Speed reading
        switch(engineStatus) // Switch Engine Statuses
        {
        case 0 :
            GUILayout.Box("Engine: Off"); //Engine Off
            break;
        case 1 :
            GUILayout.Box("Engine: Warmup");// Engine Starting
            GUILayout.Box("RPM: " +rpmReadout.ToString("0.00")); // Show RPM
            GUILayout.Box("Collective: " +collectiveReadout.ToString("0.00")); //Show Collective
            break;
        case 2 :
            GUILayout.Box("engine: Running"); //Engine Runnning
            GUILayout.Box("RPM: " +rpmReadout.ToString("0.00")); // Show RPM
            GUILayout.Box("Collective: " +collectiveReadout.ToString("0.00")); //Show Collective
            break;	
        case 3 :
            GUILayout.Box("engine: Cooldown");// Engine Off
            GUILayout.Box("RPM: " +rpmReadout.ToString("0.00")); // Show RPM
            GUILayout.Box("Collective: " +collectiveReadout.ToString("0.00")); //Show Collective
            break;	
        default :
            break;
        }		
        GUILayout.EndArea();

        //Health Bar
        GUI.DrawTexture(new Rect(10, 10, 30, Screen.height-20), hb_bg); //Health Bar Background
        // Starts at the bottom and uses the negative height from Update to draw upward.
        GUI.DrawTexture(new Rect(15, Screen.height -15, 20, healthBarHeight), hb_fg); //Health Bar Foreground
        
        //Height Bar
        GUI.DrawTexture(new Rect(Screen.width -40, 10, 30, Screen.height-20), height_bg); // Height Bar Background
        // Height Bar Foreground
        GUI.DrawTexture(new Rect(Screen.width -35, Screen.height -15, 20, heightBarHeight), height_fg);
        
        //Draw guages
        //TAU
        GUI.DrawTexture(new Rect(Screen.width/4, Screen.height/4, 3, Screen.height/2), height_fg);
        //First
        GUI.DrawTexture(new Rect(Screen.width/6, Screen.height/4, Screen.width/6, 3), height_fg);
        //Second
        GUI.DrawTexture(new Rect(Screen.width/6, (Screen.height/4)*3, Screen.width/6, 3), height_fg);
        //Third
        GUI.DrawTexture(new Rect((Screen.width/5), (Screen.height/4)*2, Screen.width/10, 2), height_fg);
        //Collective Slider
        GUI.DrawTexture(new Rect((Screen.width/5), CollectiveHeight, Screen.width/10, 2), hb_fg);
        
        //TIE
        GUI.DrawTexture(new Rect((Screen.width/4)*3, Screen.height/4, 3, Screen.height/2), height_fg);
        //First
        GUI.DrawTexture(new Rect((Screen.width/6)*4, Screen.height/4, Screen.width/6, 3), height_fg);
        //Second
        GUI.DrawTexture(new Rect((Screen.width/6)*4, (Screen.height/4)*3, Screen.width/6, 3), height_fg);
        //Third
        GUI.DrawTexture(new Rect((((Screen.width/5))*3.5f), (Screen.height/4)*2, Screen.width/10, 2), height_fg);
        //Pitch Slider
        GUI.DrawTexture(new Rect((((Screen.width/5))*3.5f), pitchHeight, Screen.width/10,2), hb_fg);

        //Roll
        GUI.DrawTexture(new Rect(Screen.width/3, (Screen.height/10)*9, Screen.width/3, 3), height_fg);
        GUI.DrawTexture(new Rect(Screen.width/3, (Screen.height/10)*8, 3, (Screen.height/10)*2), height_fg);
        GUI.DrawTexture(new Rect((Screen.width/3)*2, (Screen.height/10)*8, 3, (Screen.height/10)*2), height_fg);
        GUI.DrawTexture(new Rect((Screen.width/6)*3, (Screen.height/10)*8.5f, 3, (Screen.height/10)), height_fg);
        // rollHeight runs from 3 sixths of the width at level flight toward 2 sixths at 90
        // degrees, and from 3 sixths up to 4 sixths on the other side.
        GUI.DrawTexture(new Rect(rollHeight, (Screen.height/10)*8.5f, 3, (Screen.height/10)), hb_fg);
        // Height Readout
        GUI.Box(new Rect(Screen.width-245,10,200,25),"Altitude = " +((curHeight)).ToString("0.0") +"M");
    }
}
