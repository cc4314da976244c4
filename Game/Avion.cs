/*
 * Flies an aircraft with a hand-written six-degree-of-freedom model. Each FixedUpdate reads touch
 * sticks or device tilt into throttle and surface commands. test_model turns those commands into
 * deflections, seeding the state on its first call, and Aero_model sub-steps forces, moments, body
 * velocities and rates. Orientation is held in PtrAirVeh as a quaternion: FGRotation integrates
 * it, FGPosition rebuilds h_matrix and north/east/down velocities, and the Euler helpers read
 * roll, pitch and heading back out. FixedUpdate then moves and rotates the kinematic transform
 * itself, never letting it sink below GroundInit.
 */
using UnityEngine;


[System.Serializable]
public class Avion : MonoBehaviour
{
		/// <summary>
		/// Seeds dthrust when an instance is built and fThrust on test_model's first ground start;
		/// nothing in this class assigns it, so here it keeps the default 0.
		/// </summary>
		public static float MinThrust;
		public Vector3 calibration = Vector3.zero;	// For calibrating the accelerometer
		public double GroundInit;					// Initial ground position (spawn)
		/// <summary>
		/// Tilt relative to the calibrated pose (Input.acceleration minus calibration), refreshed
		/// each step only while the left joystick is in acceleration mode.
		/// </summary>
		public Vector3 dir = Vector3.zero;
		public GameObject joyRight;
		public GameObject joyLeft;
		public ModifiedJoystick joystickLeft;
		public ModifiedJoystick joystickRight;
		/// <summary>
		/// Stick or tilt reading after the dead zone and optional pitch inversion; an axis inside
		/// ±0.5 becomes exactly 0, and only then do the aileron and elevator decay back toward
		/// centre.
		/// </summary>
		public Vector2 absJoyLeftPos = new Vector2(0,0);
		public Vector2 absJoyRightPos = new Vector2(0,0);
		/// <summary>
		/// While false, the right stick's vertical axis leaves the throttle alone; FixedUpdate
		/// rewrites this each step from the right menu's state.
		/// </summary>
		public bool rpmEnabled = true;

		public int Speed;
		public int Torque = 10;
		public float Gravity = 100;
		public int Acceleration = 2;
		public int MaxSpeed = 1200;
		public int MinSpeed;
		private int SavedGravity;		//The original value is saved for fallback purposes
		
    	public static int MIN_ALT_UNITY; // Minimum Altitude


        //
        // Global variables
        //
	    public AIRVEH PtrAirVeh = new AIRVEH();	// Vehicle:
											    //			Velocity		:{u,v,w}
											    //			Aceleration		:{udot,vdot,wdot}
											    //			Angular Velocity:{p,q,r}
											    //			Angular Aceleration:{pdot,qdot,rdot}
											    //			etc
		public static int ePhi            = 0; /* index to phi   value in euler[] */
		public static int eTht            = 1; /* index to theta value in euler[] */
		public static int ePsi            = 2; /* index to psi   value in euler[] */
		public  double		Vel_Kms;
		public  double		Vel_Knots;
		public  float t_float;
		public  double T_thrust;
		/* quaternion dynamics */
		public  double		Q0dot;
		public  double		Q1dot;
		public  double		Q2dot;
		public  double		Q3dot;

		/* angular velocities in plane coords */
		public  double		Pdot;
		public  double		Qdot;
		public  double		Rdot;
		/// <summary>
		/// Multiplies every trapezoid step in FGRotation and FGTranslation; at 1 the steps use dt
		/// unchanged.
		/// </summary>
		public double rate = 1; //Kepp Quaternion normalized
		/// <summary>
		/// Quaternion derivatives from the previous FGRotation call, averaged with the new ones
		/// when the quaternion is advanced.
		/// </summary>
		public  double		lastQ0dot;
		public  double		lastQ1dot;
		public  double		lastQ2dot;
		public  double		lastQ3dot;
	
		/// <summary>
		/// FGTranslation overwrites these with the incoming accelerations just before it
		/// integrates.
		/// </summary>
		public  double		lastUdot;
		public  double		lastVdot;
		public  double		lastWdot;

		public  double		CLa_aoa;
		public  double		CDa_aoa;
		/// <summary>
		/// Angles in radians; Aero_model rewrites alpha and beta on every sub-step, setting each to
		/// 0 when its velocity component is zero.
		/// </summary>
		public  double		aoa = 0;
		public  double		gamma;
		public  double		alpha;
		public  double		beta;
		/// <summary>
		/// Copy of PtrAirVeh.rpm after each Aero_model call; it follows the throttle, so it
		/// normally sits near 0..1, and FixedUpdate scales it into displayed rpm.
		/// </summary>
		public  double		rpm;

		/// <summary>
		/// Engine setting that Aero_model walks toward the throttle by DeltaThrust*dtht per call;
		/// the throttle snaps back to this value whenever its input is released.
		/// </summary>
		public  double		dthrust = MinThrust;
		/// <summary>
		/// Throttle command, clamped to -0.02..1 by the keyboard path and 0..1 by the touch path;
		/// test_model copies it into PtrAirVeh.thro.
		/// </summary>
		public  double		fThrust = -0.02f;
		/// <summary>
		/// Stick commands kept in -1..1; test_model multiplies them by the model's factor_def_*
		/// values before Aero_model turns them into deflections.
		/// </summary>
		public  double		fElevador;
		public  double		fRudder;
		public  double		fAleron;
		/// <summary>
		/// When set, the input readers drive the rudder from roll in flight and from the aileron on
		/// the ground.
		/// </summary>
		public  bool		AutoRudder = true;
		public  static float		LS_PI= (float)3.1415927;
		public float 	  	DeltaInc = 0.005f; 	//DeltaInc*2 -> Vertical

		/// <summary>
		/// While 0, the next test_model call re-seeds velocities, controls, ground height and
		/// orientation, then sets it to -1 so this happens once.
		/// </summary>
		public int init;
		/// <summary>
		/// Pause flag; FixedUpdate returns at once while it is set, so position, rates and controls
		/// all hold.
		/// </summary>
		public bool PressP;
		public double Phi0;
		public double Theta0;
		public double Psi0;
		public double lastVSI;
		/// <summary>
		/// Drop in transform height over one FixedUpdate, positive when descending, in Unity units.
		/// </summary>
		public double VSI;
		public int init2;
		public double sfRudder;
		public double sfAleron;
		public double sfElevador;
		/// <summary>
		/// Step length handed to test_model; FixedUpdate sets it to Time.fixedDeltaTime before
		/// every call, and the P key zeroes it.
		/// </summary>
		public float dtht;
		public float last_dtht;
		public int loop;
		public float t_u;
		public string Model;
		public bool running;
		public double saitek;
		public Settings tempSettings;
		public AircraftConfig pObjAircraftConfig;
		private AircraftAnimations pAircraftAnimations;
		public FLIGHTSPECSCONFIG PtrAirData;
		public float positionFlap;
		/// <summary>
		/// Read from the animation component; while false the gear adds CD_dg to drag and CM_dg to
		/// pitch moment.
		/// </summary>
		public bool gearUp;
		/// <summary>
		/// Copied from the right menu each step; multiplies dat1 and FactorBrake into a rearward
		/// force during the slow ground roll.
		/// </summary>
		public float brakeValue;
		public float trimValue;

		public static float		EQUATORIAL_RADIUS= (float)2.092565e7;
		public static float		RESQ= (float)4.3788282e14;
		public static float		FP= (float)0.0033528132;
		public static float		E= (float)0.9966472;
	
		public static float		EPS= (float)0.08181922;
		public static float		INVG= (float)0.031080997;
		public static float		OMEGA_EARTH= (float)7.2722054e-5;
		public static float		V_TO_KNOTS=(float)0.5921;
		public static float		DEG_TO_RAD= LS_PI/180.0f;
		public static float		RAD_TO_DEG= 180.0f/LS_PI;
		public static float		FT_TO_METERS= (float)0.3048;
		public static float		METERS_TO_FT= (float)3.2808;
		public static float		FT_TO_NM= (float)0.00018939;
		public static float		K_TO_R= (float)1.8;
		public static float		R_TO_K= (float)0.5555556;
		public static float		NSM_TO_PSF= (float)0.02088547;
		public static float		PSF_TO_NSM= (float)47.880184;
		public static float		KCM_TO_SCF= (float)0.00194106;
		public static float		SCF_TO_KCM= (float)515.1836;
		public static float		LB_TO_KILO= (float)0.45359236;
		public static float		KILO_TO_LB= (float)2.2046225;
		public static float		KTSTOFPS= (float)1.68781;
		public static float		FPSTOKTS= (float)0.592484;
		public static int		HPTOFTLBSSEC= 550;
		public static float		SEA_LEVEL_DENSITY= (float)(0.002376888);//kg/m3->slug/ft3
		/// <summary>
		/// Static initializers copy the value MIN_ALT_UNITY has when the type is initialized; that
		/// field has no initializer, so this is 0, and later writes to MIN_ALT_UNITY do not reach
		/// it.
		/// </summary>
		public static int		MAX_ALT= MIN_ALT_UNITY;
		public static int		ALT_INCREMENT= 1000;
		public static float		DENSITYSL= (float)1.25;
		public static float		GRAVITY= 9.81f*METERS_TO_FT; //ft/s2

		public static  float		PROP_EFFIC= 0.8f;
		public static  float		HPR2THRUST=550;
		public static  float		TENTH_OF_AIRSPEED_FACTOR=(float)1.0;
		public static  float		TWOPI= LS_PI*2;
		public static  float		CERO_DEG= 0.01f;
		public static  float		densaltar_ray0= 1.0f;
		public static  float		PI_TIMES_2= 2.0f*LS_PI;
		/// <summary>
		/// Aero_model passes this to CheckValue as the bound on each body-axis acceleration, not on
		/// the velocity itself.
		/// </summary>
		public static	int			MAX_VELOCITY= 5000;//No more than 5000 fps
		/// <summary>
		/// Used by Aero_model as the CheckValue bound on each angular acceleration.
		/// </summary>
		public static	float		MAX_ROTATION_VELOCITY= 14;	// 14 rotations per seg.

		/// <summary>
		/// While grounded, Aero_model adds 1.3*SPRING_K + Vd*DAMPER_K to Fz: with Vd at 0 that is
		/// -24700, and each ft/s of Vd adds another -4700.
		/// </summary>
		public static float		SPRING_K = -19000.0f; // Spring Constant
		public static float		DAMPER_K = -4700.0f;  // Damper Constant
		

		//For Control Setup
		public void toggleRPM(bool val) {
			rpmEnabled = val;
		}


		/// <summary>
		/// Stores the current tilt as neutral; in tilt mode Read_Input_TouchAccel overwrites
		/// calibration from joystickLeft.calibration on every call.
		/// </summary>
		public void calibrate() {
			calibration = Input.acceleration;
		}
		
		
		//
		// Public methods
		//
		public void Read_Input_Keyboard()
		{
			
			// Keyboard path: each held key nudges one command per call and clamps it, W/S
			// throttle, I/M elevator at twice DeltaInc, O/U rudder at ten times DeltaInc, K/J
			// aileron at DeltaInc.
			if( Input.GetKey(KeyCode.W) ){
				fThrust += DeltaInc;	//Acelera
				if(fThrust > 1.0f)	fThrust = 1.0f;
			}
			if( Input.GetKey(KeyCode.S)){
				fThrust -= DeltaInc;	//Decelera
				if(fThrust < -0.02f)	fThrust = -0.02f;
			}
			if( Input.GetKey(KeyCode.I) ) {
				fElevador += DeltaInc*2;	//Up
				if(fElevador > 1.0f)	fElevador = 1.0f;
				}
			if( Input.GetKey(KeyCode.M) ){
				fElevador -= DeltaInc*2;	//Down
				if(fElevador < -1.0f)	fElevador = -1.0f;
				}
			
			if( Input.GetKey(KeyCode.O) )
			{
				fRudder -= DeltaInc*10;	//Izquierda
				if(fRudder < -1.0f)	fRudder = -1.0f;
			}
			if( Input.GetKey(KeyCode.U) )
			{		
				fRudder += DeltaInc*10; //Derecha
				if(fRudder > 1.0f)	fRudder = 1.0f;
			}
			
			// result is assigned here but is only read in the auto-rudder block, after roll or the
			// rudder value has overwritten it.
			float result = (float)fAleron;
			if( Input.GetKey(KeyCode.K) )
			{	
				fAleron -= DeltaInc;	//Izquierda
				if(fAleron < -1.0f)	fAleron = -1.0f;
			}
			if( Input.GetKey(KeyCode.J) )
			{	
				fAleron += DeltaInc;	//Derecha
				if(fAleron > 1.0f)	fAleron = 1.0f;
			}
			
			
			// The else belongs to the inner isFly test. Flying with |roll| above 2 degrees gives a
			// counter-rudder of -roll/300 capped at ±0.3: roll 30 gives -0.1, roll 120 gives -0.4,
			// capped to -0.3. Not flying, the rudder is slaved to fAleron*20. With AutoRudder off,
			// the rudder keeps its keyed value.
			if(AutoRudder)
			if(isFly())
			{
				result = (float)PtrAirVeh.roll;
				if (Mathf.Abs(result) > 2)
				{
					fRudder = -PtrAirVeh.roll / 300;
					result = (float)fRudder;
					if (Mathf.Abs(result) > 0.3f)
						fRudder = Mathf.Sign(result) * 0.3f;
				}
			}
			else fRudder = fAleron * 20;
			
			
			// R centres all three surfaces at once.
			if( Input.GetKey(KeyCode.R) ){
				fElevador = 0;
				fRudder = 0;
				fAleron = 0;
			}
			// GetKey is true on every call while P is held, so the pause flag flips once per call
			// for as long as the key is down.
			if( Input.GetKey(KeyCode.P))
			{
				PressP = !PressP;
				// last_dtht takes dtht before the branch, so unpausing writes back the value dtht
				// already had.
				last_dtht = dtht;
				if (PressP == true)
					dtht = 0;
				else dtht = last_dtht;
			}
			// Flips flaps between 0 and 1 on each call while F is held.
			if ( Input.GetKey(KeyCode.F))
			{
					PtrAirVeh.flaps = 1-PtrAirVeh.flaps;
			}
			
			if( !Input.GetKey(KeyCode.K) && fAleron != 0)
				fAleron -= fAleron * Time.deltaTime*3;
			if( !Input.GetKey(KeyCode.J) && fAleron != 0 )
				fAleron -= fAleron * Time.deltaTime*3;
			if( !Input.GetKey(KeyCode.I) && fElevador != 0 )
				fElevador -= fElevador * Time.deltaTime*3;
			if( !Input.GetKey(KeyCode.M) && fElevador != 0 )
				fElevador -= fElevador * Time.deltaTime*3;
			// Without W or S held, the throttle falls back to the engine's current setting rather
			// than holding the keyed value.
			if( !Input.GetKey(KeyCode.W) &&  !Input.GetKey(KeyCode.S) && fThrust != dthrust)
				fThrust = dthrust;//thrust;
		}
		
                
        /// <summary>
        /// Touch and tilt input path, called by FixedUpdate before test_model. The right stick sets
        /// throttle, and the left stick or device tilt sets elevator and aileron. The auto-rudder
        /// and centre-decay rules are the same as in the keyboard path.
        /// </summary>
        public void Read_Input_TouchAccel()
        {
			absJoyRightPos = new Vector2(joystickRight.position.x, joystickRight.position.y);
			
			// Both stick axes are normalised so that anything within ±0.5 is ignored.
			if(absJoyRightPos.x <= 0.5f && absJoyRightPos.x >= -0.5f) //DEADZONE Right joystick
				absJoyRightPos.x = 0; 
			
			if(absJoyRightPos.y <= 0.5f && absJoyRightPos.y >= -0.5f) //DEADZONE Right joystick
				absJoyRightPos.y = 0;
			
			if(absJoyRightPos.y > 0 && rpmEnabled){
				// The step grows with deflection: y 0.8 adds 0.4 per call, so the throttle hits
				// its clamp within a few fixed steps.
				fThrust += 0.5f*absJoyRightPos.y;	//Accelerates
				if(fThrust > 1.0f)	fThrust = 1.0f;
			}
			
			if(absJoyRightPos.y < 0 && rpmEnabled){
				fThrust += 0.5f*absJoyRightPos.y;	//Decelerates
				if(fThrust < 0)	fThrust = 0;
			}
			
			float result;
			// Stick mode. The else branch handles tilt mode, where the device's accelerometer
			// replaces the left stick.
			if(!joystickLeft.accelerationEnabled){
			absJoyLeftPos = new Vector2(joystickLeft.position.x, joystickLeft.position.y); 
			if (tempSettings != null && tempSettings.invertedPitch) absJoyLeftPos.y = -absJoyLeftPos.y;
			
			if(absJoyLeftPos.x <= 0.5f && absJoyLeftPos.x >= -0.5f) //DEADZONE Left joystick
				absJoyLeftPos.x = 0; 
			
			if(absJoyLeftPos.y <= 0.5f && absJoyLeftPos.y >= -0.5f) //DEADZONE Left joystick
				absJoyLeftPos.y = 0;
			
			result = (float)fAleron;	
			if(absJoyLeftPos.y > 0)
			{
				// The step size scales with the multiplicador the sensitivity setting gives: at 2,
				// the elevator moves 0.01 per call and the aileron 0.004.
				fElevador += 0.005f * joystickLeft.multiplicador;	//Up
				if(fElevador > 1.0f)	fElevador = 1.0f;
			}
			
			if(absJoyLeftPos.y < 0)
			{
				fElevador -= 0.005f * joystickLeft.multiplicador;	//Down
				if(fElevador < -1.0f)	fElevador = -1.0f;
			}
			
			if(absJoyLeftPos.x > 0)
			{
				// Positive x lowers fAleron, so stick right and stick left map to opposite aileron
				// signs.
				fAleron -= 0.002f * joystickLeft.multiplicador;	//Right (Slow)
				if(fAleron < -1.0f)	fAleron = -1.0f;
			}
			
			if(absJoyLeftPos.x < 0)
			{		
				fAleron += 0.002f * joystickLeft.multiplicador;	//Left
				if(fAleron > 1.0f)	fAleron = 1.0f;
			}
			
			/*General autopilot - Tries to adjust the plane resuls of fAleron*/
			if(AutoRudder)
				if(isFly())
				{
					result = (float)PtrAirVeh.roll;
					if (Mathf.Abs(result) > 2)
					{
						fRudder = -PtrAirVeh.roll / 300f;
						result = (float)fRudder;
						if (Mathf.Abs(result) > 0.3f)
							fRudder = Mathf.Sign(result) * 0.3f;
					}
				}
				else fRudder = fAleron*20;
			
			// Once the stick is back in the dead zone, the surfaces shrink by deltaTime*3 of their
			// value per call, approaching 0 without reaching it.
			if( absJoyLeftPos.x == 0 && fAleron != 0)
				fAleron -= fAleron * Time.deltaTime*3;
			
			if( absJoyLeftPos.y == 0  && fElevador != 0 )
				fElevador -= fElevador * Time.deltaTime*3;
			
			}
			else{
				// The Calibrate button calibrates the left joystick; tilt is read against that pose.
				calibration = joystickLeft.calibration;
				// Tilt measured against the pose captured when calibrating.
				dir = Input.acceleration - calibration;
				
				// These only write direction hints to the console; they do not change the
				// controls.
				if(Input.acceleration.x < calibration.x) 
					print("Left");
				if(Input.acceleration.x > calibration.x) 
					print("Right");
				if(Input.acceleration.z > calibration.z) 
					print("Go UP");
				if(Input.acceleration.z < calibration.z) 
					print("Go DOWN");
				
				// Scaling before the ±0.5 dead zone means x needs more than 0.125 of tilt and
				// pitch more than 0.075 to register: a dir.x of 0.2 gives 0.8, which is active,
				// while 0.1 gives 0.4, which is ignored.
				absJoyLeftPos = new Vector2(dir.x * 4, dir.z * -6.666f); 
				if (tempSettings != null && tempSettings.invertedPitch) absJoyLeftPos.y = -absJoyLeftPos.y;
				
				if(absJoyLeftPos.x <= 0.5f && absJoyLeftPos.x >= -0.5f) //DEADZONE Left joystick
					absJoyLeftPos.x = 0; 
				
				if(absJoyLeftPos.y <= 0.5f && absJoyLeftPos.y >= -0.5f) //DEADZONE Left joystick
					absJoyLeftPos.y = 0;
				
				if(absJoyLeftPos.y > 0)
				{
					fElevador += 0.005f * joystickLeft.multiplicador;	//Up
					if(fElevador > 1.0f)	fElevador = 1.0f;
				}
				
				if(absJoyLeftPos.y < 0)
				{
					fElevador -= 0.005f * joystickLeft.multiplicador;	//Down
					if(fElevador < -1.0f)	fElevador = -1.0f;
				}
				
				if(absJoyLeftPos.x > 0)
				{
					fAleron -= 0.002f * joystickLeft.multiplicador;	//Right (Slow)
					if(fAleron < -1.0f)	fAleron = -1.0f;
				}
				
				if(absJoyLeftPos.x < 0)
				{		
					fAleron += 0.002f * joystickLeft.multiplicador;	//Left
					if(fAleron > 1.0f)	fAleron = 1.0f;
				}
				
				/*General autopilot - Tries to adjust the plane resuls of fAleron*/
				if(AutoRudder)
					if(isFly())
					{
						result = (float)PtrAirVeh.roll;
						if (Mathf.Abs(result) > 2)
						{
							fRudder = -PtrAirVeh.roll / 300;
							result = (float)fRudder;
							if (Mathf.Abs(result) > 0.3f)
								fRudder = Mathf.Sign(result) * 0.3f;
						}
					}
					else fRudder = fAleron*20;
				
				if( absJoyLeftPos.x == 0 && fAleron != 0)
					fAleron -= fAleron * Time.deltaTime*3;
				
				if( absJoyLeftPos.y == 0  && fElevador != 0 )
					fElevador -= fElevador * Time.deltaTime*3;
			}
				
				
			// With the right stick centred, the throttle reverts to the engine setting, the same
			// as releasing W/S on the keyboard.
			if( absJoyRightPos.y == 0 &&  fThrust != dthrust)
				fThrust = dthrust;//thrust;
			// Out of fuel the engine is cut.
			if (joystickLeft.fuelQuantity <= 0) fThrust = 0;
		}
		
		/*
		Main publics for calculations
		*/
		#region FGRotation::FGRotation(double dt)
		public void FGRotation_FGRotation(double dt)
		{
			// Advances the orientation quaternion one sub-step from body rates p, q, r. It
			// averages the previous and new derivatives, scaled by dt and rate, then renormalises.
			// It then reads Euler angles from the current h_matrix, which FGPosition rebuilds from
			// the quaternion afterwards. Aero_model calls it after FGTranslation and before
			// FGPosition.
			double p = PtrAirVeh.p;				// Body angular roll velocity
			double q = PtrAirVeh.q;				// Body angular pitch velocity
			double r = PtrAirVeh.r;				// Body angular yaw velocity
			double q0 = PtrAirVeh.quat[0];
			double q1 = PtrAirVeh.quat[1];
			double q2 = PtrAirVeh.quat[2];
			double q3 = PtrAirVeh.quat[3];
			// save previous values for possible use in integration
			lastQ0dot = Q0dot;
			lastQ1dot = Q1dot;
			lastQ2dot = Q2dot;
			lastQ3dot = Q3dot;
			// compute quaternion derivatives
			Q0dot = -0.5f*(q1*p+q2*q+q3*r);
			Q1dot =  0.5f*(q0*p+q2*r-q3*q);
			Q2dot =  0.5f*(q0*q+q3*p-q1*r);
			Q3dot =  0.5f*(q0*r+q1*q-q2*p);
			// Integrate to yield new quaternions
			q0 += 0.5f*dt*rate*(lastQ0dot+Q0dot);
			q1 += 0.5f*dt*rate*(lastQ1dot+Q1dot);
			q2 += 0.5f*dt*rate*(lastQ2dot+Q2dot);
			q3 += 0.5f*dt*rate*(lastQ3dot+Q3dot);
			// Normalize quaternions
			double t;
			// Renormalising each step stops integration drift from letting the quaternion's length
			// wander away from 1, which would skew h_matrix.
			t = q0*q0+q1*q1+q2*q2+q3*q3;
			double num;
			num = 1.0f/Mathf.Sqrt((float)t);
			q0 *= num;
			q1 *= num;
			q2 *= num;
			q3 *= num;

			// Calculate euler angles - Euler angles of aircraft wrt North and earth center: phi,tht,psi
			// euler_angles[]
			double phi;
			double tht;
			double psi;
			// A zero m22 or m00 is treated as a zero angle instead of being passed to Atan2.
			if (PtrAirVeh.h_matrix.m22 == 0) phi = 0.0f;
			else phi = Mathf.Atan2((float)PtrAirVeh.h_matrix.m12, (float)PtrAirVeh.h_matrix.m22);
			tht = Mathf.Asin((float)-PtrAirVeh.h_matrix.m02);
			if (PtrAirVeh.h_matrix.m00 == 0) psi = 0.0f;
			else psi = Mathf.Atan2((float)PtrAirVeh.h_matrix.m01, (float)PtrAirVeh.h_matrix.m00);
			// Heading is wrapped into 0..2π, so hdg comes out in 0..360 degrees and is never
			// negative.
			if (psi < 0) psi += PI_TIMES_2;
			PtrAirVeh.euler_angles[ePhi] = (float)phi;
			PtrAirVeh.euler_angles[eTht] = (float)tht;
			PtrAirVeh.euler_angles[ePsi] = (float)psi;

			// Calculate trigonometric functions for plane angles.
			PtrAirVeh.sroll = Mathf.Sin(PtrAirVeh.euler_angles[ePhi]);
			PtrAirVeh.sptch = Mathf.Sin(PtrAirVeh.euler_angles[eTht]);
			PtrAirVeh.shdg = Mathf.Sin(PtrAirVeh.euler_angles[ePsi]);
			PtrAirVeh.croll = Mathf.Cos(PtrAirVeh.euler_angles[ePhi]);
			PtrAirVeh.cptch = Mathf.Cos(PtrAirVeh.euler_angles[eTht]);
			PtrAirVeh.chdg = Mathf.Cos(PtrAirVeh.euler_angles[ePsi]);

			PtrAirVeh.roll = PtrAirVeh.euler_angles[ePhi] * RAD_TO_DEG;
			PtrAirVeh.ptch = PtrAirVeh.euler_angles[eTht] * RAD_TO_DEG;
			PtrAirVeh.hdg = PtrAirVeh.euler_angles[ePsi] * RAD_TO_DEG;
			


			// Stored back as float, so the double working precision lasts only for this call.
			PtrAirVeh.quat[0] = (float)q0;
			PtrAirVeh.quat[1] = (float)q1;
			PtrAirVeh.quat[2] = (float)q2;
			PtrAirVeh.quat[3] = (float)q3;


		}
		#endregion
		#region FGPosition::FGPosition()
		/// <summary>
		/// Builds the body-to-north/east/down direction matrix from the current quaternion and then
		/// recomputes Vn, Ve, Vd from u, v, w. The two_q* names hold squares, not doubled values,
		/// and the cross products are already doubled.
		/// </summary>
		public void FGPosition_FGPosition()
		{
			double two_qr = PtrAirVeh.quat[0]*PtrAirVeh.quat[0];
			double two_qi = PtrAirVeh.quat[1]*PtrAirVeh.quat[1];
			double two_qj = PtrAirVeh.quat[2]*PtrAirVeh.quat[2];
			double two_qk = PtrAirVeh.quat[3]*PtrAirVeh.quat[3];
			double q1q2 = 2.0f*(PtrAirVeh.quat[1]*PtrAirVeh.quat[2]);
			double q0q3 = 2.0f*(PtrAirVeh.quat[0]*PtrAirVeh.quat[3]);
			double q1q3 = 2.0f*(PtrAirVeh.quat[1]*PtrAirVeh.quat[3]);
			double q0q2 = 2.0f*(PtrAirVeh.quat[0]*PtrAirVeh.quat[2]);
			double q2q3 = 2.0f*(PtrAirVeh.quat[2]*PtrAirVeh.quat[3]);
			double q0q1 = 2.0f*(PtrAirVeh.quat[0]*PtrAirVeh.quat[1]);
			// weird order of assignment matches transpose matrix elements to Stevens

            
			PtrAirVeh.h_matrix.m00 = (float)(two_qr+two_qi-two_qj-two_qk);
			PtrAirVeh.h_matrix.m01 = (float)(q1q2   +q0q3);
			PtrAirVeh.h_matrix.m02 = (float)(q1q3   -q0q2);
			PtrAirVeh.h_matrix.m10 = (float)(q1q2   -q0q3);
			PtrAirVeh.h_matrix.m11 = (float)(two_qr-two_qi+two_qj-two_qk);
			PtrAirVeh.h_matrix.m12 = (float)(q2q3   +q0q1);
			PtrAirVeh.h_matrix.m20 = (float)(q1q3   +q0q2);
			PtrAirVeh.h_matrix.m21 = (float)(q2q3   -q0q1);
			PtrAirVeh.h_matrix.m22 = (float)(two_qr-two_qi-two_qj+two_qk);

			// UVW from/wrt matrix
			UVW_wrt_from_matrix((PtrAirVeh.u), (PtrAirVeh.v) ,(PtrAirVeh.w));
		}
		#endregion
		#region FGTranslation::FGTranslation(double du,double dv,double dw,double dt)
		/// <summary>
		/// Integrates body linear velocities one sub-step and refreshes alpha and beta. Because the
		/// last* fields take the incoming accelerations first, each sum is twice the acceleration,
		/// and the step reduces to u += dt*rate*du. Aero_model calls this after it has already
		/// advanced u, v, w itself.
		/// </summary>
		public void FGTranslation_FGTranslation(double du, double dv, double dw, double dt)
		{
			double ax=du, ay=dv, az=dw;
			double u = PtrAirVeh.u;
			double v = PtrAirVeh.v;
			double w = PtrAirVeh.w;
			double axz;
			// save the previous values of the accels for use in the accelertion trapezoidal integration.
			lastUdot = ax;
			lastVdot = ay;
			lastWdot = az;

			// integrate to get new linear velocities in the body axis
			u += 0.5f*dt*rate*(lastUdot + ax);
			v += 0.5f*dt*rate*(lastVdot + ay);
			w += 0.5f*dt*rate*(lastWdot + az);

			float ut = (float)u;
			// Commanded and actual plane angles - Provides the aero angles in flight
			axz = (u*u + v*v + w*w) <= 0 ? 0.0f : Mathf.Sqrt((float)(u*u + v*v  + w*w));

			// alpha only changes when w is nonzero and beta only when v is nonzero; otherwise each
			// keeps its previous value. Mathf.Abs(ut)/u supplies the sign of u, so flying
			// backwards flips the sideslip reference.
			if (w != 0) alpha = (u*u)<=0 ? 0.0f : Mathf.Atan2((float)w, (float)u);//Ajuste Angle of attack - Angulo de ataque
			if (v != 0) beta = (u*u + w*w)<= 0 ? 0.0f : Mathf.Atan2((float)v, (float)((Mathf.Abs(ut) / u)*Mathf.Sqrt((float)(u*u + w*w))));// e sideslip - deslizamiento
			
			// save the linear veocities in the body axis
			PtrAirVeh.u = u;
			PtrAirVeh.v = v;
			PtrAirVeh.w = w;
			

		}
		#endregion
		#region void Init_model(String sN)
		/// <summary>
		/// Overwrites PtrAirData's coefficients for one of four model names; any other string
		/// leaves PtrAirData untouched. Only C185 sets Vs, Vmo, AngleGround, DeltaThrust, the rpm
		/// range, SpeedVSI and FactorBrake, which FixedUpdate and Aero_model read. C185 does not
		/// set sName.
		/// </summary>
		public void Init_model(string sN)
		{
			if (sN == "A4")
			{
				PtrAirData.sName = "A4";
				PtrAirData.type = 4;
				PtrAirData.iclass = 1;
				PtrAirData.b = 27.5f;
				PtrAirData.S = 260;
				PtrAirData.c = 10.8f;
				PtrAirData.mass = 546;


				PtrAirData.Ix = 8090;
				PtrAirData.Iy = 25900;
				PtrAirData.Iz = 29200;
				PtrAirData.Ixz = 1300;

				PtrAirData.horsepwr = 3500;
				PtrAirData.max = 8000;
				PtrAirData.mil = 8000;
				PtrAirData.CDo = 0.03f;
				PtrAirData.CDa = 0.3f;
				// π/36 radians is 5 degrees, as the trailing note says.
				PtrAirData.CDa_min = (float)(Mathf.PI / 36.0);//5 grados

				PtrAirData.CLo = 0.28f;
				PtrAirData.CLdalpha = 0.72f;
				PtrAirData.CLq = 0.0f;
				PtrAirData.CLa = 3.45f;
				PtrAirData.CLa_max = 0.7854f;	//45 grados
				PtrAirData.CLde = 0.36f;

				PtrAirData.CMo = 0.0f;
				PtrAirData.CMq = -3.6f;
				PtrAirData.CMa = -0.38f;
				PtrAirData.CMda = -1.1f;
				PtrAirData.CMde = -0.5f;

				PtrAirData.CYb = -0.98f;
				PtrAirData.CYdx = 0.17f;

				PtrAirData.CLr = 0.14f;
				PtrAirData.CLp = -0.26f;
				PtrAirData.CLda = 0.08f;
				PtrAirData.CLb = -0.12f;
				PtrAirData.CLdr = -0.105f;

				PtrAirData.CNda = 0.06f;
				PtrAirData.CNb = 0.25f;
				PtrAirData.CNp = 0.022f;
				PtrAirData.CNr = -0.35f;
				PtrAirData.CNdr = 0.032f;

				PtrAirData.def_rud = 0.2618f;
				PtrAirData.def_ail = -0.5236f;
				PtrAirData.def_elev = 0.5236f;
			}

			else if (sN == "C182")
			{
				PtrAirData.sName = "C182";
				PtrAirData.type = 4;
				PtrAirData.iclass = 0;
				PtrAirData.b = 36;
				PtrAirData.S = 174;
				PtrAirData.c = 4.9f;
				// Mass is kept in slugs: weight in pounds divided by GRAVITY (about 32.18 ft/s²),
				// so 2660 lb becomes about 82.7.
				PtrAirData.mass = 2660 / GRAVITY;
				PtrAirData.Ix = 948;
				PtrAirData.Iy = 1346;
				PtrAirData.Iz = 1967;
				PtrAirData.Ixz = 0.0f;

				PtrAirData.horsepwr = 230;
				PtrAirData.max = 0.0f;
				PtrAirData.mil = 8000;
				PtrAirData.CDo = 0.027f;
				PtrAirData.CDa = 0.121f;
				PtrAirData.CDa_min = (float)(Mathf.PI / 36.0);//5 grados

				PtrAirData.CLo = 0.307f;
				PtrAirData.CLda = 4.41f;
				PtrAirData.CLdalpha = 1.7f;
				PtrAirData.CLq = 3.9f;
				PtrAirData.CLa = 4.41f;
				PtrAirData.CLa_max = 0.7854f;	//45 grados
				PtrAirData.CLde = 0.43f;

				PtrAirData.CMo = 0.04f;
				PtrAirData.CMq = -12.4f;
				PtrAirData.CMa = -0.613f;
				PtrAirData.CMda = -7.27f;
				PtrAirData.CMde = -1.122f;

				PtrAirData.CYb = -0.393f;
				PtrAirData.CYdx = 0.214f;

				PtrAirData.CLr = 0.0798f;
				PtrAirData.CLp = -0.484f;
				PtrAirData.CLb = -0.0923f;
				PtrAirData.CLdr = 0.0147f;

				PtrAirData.CNda = -0.0216f;
				PtrAirData.CNb = 0.0587f;
				PtrAirData.CNp = -0.0278f;
				PtrAirData.CNr = -0.0937f;
				PtrAirData.CNdr = -0.0645f;

				//Flaps Factor
				PtrAirData.CD_df = 0.07f;
				PtrAirData.CD_dg = 0.007f;
				PtrAirData.CM_df = -0.07f;
				PtrAirData.CM_dg = 0.02f;
				PtrAirData.CL_df = 1.2f;


				//Control Surfaces
				PtrAirData.def_rud = 0.2618f;
				PtrAirData.def_ail = -0.5236f;
				PtrAirData.def_elev = 0.5236f;
				PtrAirData.trim_elev = 0.0759f; // Evite trimming when Cero
				PtrAirData.factor_def_e = 0.5f;
				PtrAirData.factor_def_r = 0.5f;
				PtrAirData.factor_def_a = 0.1f;
			}
			else if (sN == "C185")
			{
				PtrAirData.type = 5;
				PtrAirData.iclass = 0;
				PtrAirData.b = 36;
				PtrAirData.S = 174;
				PtrAirData.c = 5.7f;
				PtrAirData.mass = 104;
				PtrAirData.Ix = 1250;
				PtrAirData.Iy = 1385;
				PtrAirData.Iz = 1950;
				PtrAirData.Ixz = 0.0f;
				
				PtrAirData.horsepwr = 180;
				PtrAirData.max = 0;
				PtrAirData.mil = 8000;
				PtrAirData.CDo = 0.027f;
				PtrAirData.CDa = 0.121f;

				PtrAirData.CLo = 0.307f;
				PtrAirData.CLdalpha = 0.01f;
				PtrAirData.CLq = 3.9f;
				PtrAirData.CLa = 4.41f;
				PtrAirData.CLa_max = 0.7854f;	//45 grados
				PtrAirData.CLde = 0.43f;
				
				PtrAirData.CMo = -0.04f;
				PtrAirData.CMq = -12.4f;
				PtrAirData.CMa = -0.613f;
				PtrAirData.CMda = 2f;
				PtrAirData.CMde = -1.122f;
				
				PtrAirData.CYb = -0.393f;
				PtrAirData.CYdx = 0.214f;
				
				PtrAirData.CLr = 0.0798f;
				PtrAirData.CLp = -0.484f;
				PtrAirData.CLb = -0.0923f;
				PtrAirData.CLdr = 0.0147f;
				PtrAirData.CLda = 4.41f;
				
				PtrAirData.CNda = 0.0216f;
				PtrAirData.CNb = 0.0587f;
				PtrAirData.CNp = 0.0278f;
				PtrAirData.CNr = -0.0937f;
				PtrAirData.CNdr = -0.0645f;
				
				//Flaps Factor
				PtrAirData.CD_df = 0.0035f;
				PtrAirData.CD_dg = 0.007f;
				PtrAirData.CM_df = 0.0035f;
				PtrAirData.CM_dg = -0.0035f;
				PtrAirData.CL_df = 0.0307f;
				
				//Control Surfaces
				PtrAirData.def_rud = 0.2618f;
				PtrAirData.def_ail = -0.5236f;
				PtrAirData.def_elev = 0.5236f;
				// The trim range is 5% of full elevator travel: 0.5236*0.05 gives about 0.026
				// radians per unit of trimValue.
				PtrAirData.def_elevtrim = PtrAirData.def_elev * 0.05f;
				PtrAirData.trim_elev = 0f;
				PtrAirData.factor_def_e = 0.5f;
				PtrAirData.factor_def_r = 0.5f;
				PtrAirData.factor_def_a = 0.1f;
				
				//Piloting
				PtrAirData.Vs = 49; //Vso * 1.0
				PtrAirData.Vmo = 136;
				PtrAirData.Vso = 49; //Vso * 1.0
				PtrAirData.AngleGround = 8.62f * 1; //Cero in flight
				PtrAirData.DeltaThrust = 0.075f;
				PtrAirData.CM_dth = -0.1f;
				PtrAirData.maxRPM = 2500;
				PtrAirData.minRPM = 500;
				PtrAirData.SpeedVSI = 0.25f;
				PtrAirData.FactorBrake = 0.5f;
			}

			else if (sN == "L45")
			{
				PtrAirData.sName = "Learjet 24";
				PtrAirData.type = 5;
				PtrAirData.iclass = 1;
				PtrAirData.b = 34;
				PtrAirData.S = 230;
				PtrAirData.c = 7;
				// 13000 lb over GRAVITY gives roughly 404 slugs.
				PtrAirData.mass = 13000 / GRAVITY;
				PtrAirData.Ix = 28000;
				PtrAirData.Iy = 18800;
				PtrAirData.Iz = 47000;
				PtrAirData.Ixz = 1300;

				PtrAirData.horsepwr = 3500;
				PtrAirData.max = 0;
				PtrAirData.mil = 262430;
				PtrAirData.CDo = 0.027f;
				PtrAirData.CDa = 0.121f;
				PtrAirData.CDa_min = (float)(Mathf.PI / 36.0);//5 grados

				PtrAirData.CLo = 0.216f;
				PtrAirData.CLdalpha = 2.2f;
				PtrAirData.CLq = 4.7f;
				PtrAirData.CLa = 5.84f;
				PtrAirData.CLa_max = 0.7854f;	//45 grados
				PtrAirData.CLde = 0.46f;

				PtrAirData.CMo = 0.05f;
				PtrAirData.CMq = -15.5f;
				PtrAirData.CMa = -0.64f;
				PtrAirData.CMda = -6.7f;
				PtrAirData.CMde = -1.24f;

				PtrAirData.CYb = -0.73f;
				PtrAirData.CYdx = 0.4f;

				PtrAirData.CLr = 0.16f;
				PtrAirData.CLp = -0.45f;
				PtrAirData.CLda = 5.84f;
				PtrAirData.CLb = -0.11f;
				PtrAirData.CLdr = 0.019f;

				PtrAirData.CNda = -0.02f;
				PtrAirData.CNb = 0.127f;
				PtrAirData.CNp = -0.008f;
				PtrAirData.CNr = -0.2f;
				PtrAirData.CNdr = -0.074f;

				PtrAirData.def_rud = 0.2618f;
				PtrAirData.def_ail = -0.5236f;
				PtrAirData.def_elev = 0.5236f;
				PtrAirData.factor_def_e = 0.5f;
				PtrAirData.factor_def_r = 0.5f;
				PtrAirData.factor_def_a = 0.1f;
			}
		}
		#endregion
		#region void UVW_wrt_from_matrix(double U,double V,double W)
		/// <summary>
		/// Rotates body velocity into north/east/down components by multiplying with the transpose
		/// of h_matrix: column i of the matrix weights U, V and W for output i. The result is only
		/// as current as h_matrix, so it must run after the matrix is rebuilt.
		/// </summary>
		public void UVW_wrt_from_matrix(double U, double V, double W)
		{
			// Calculates the speed relative to North and earth center.(wrt)

			PtrAirVeh.Vn = PtrAirVeh.h_matrix.m00 * U + PtrAirVeh.h_matrix.m10 * V + PtrAirVeh.h_matrix.m20 * W;
			PtrAirVeh.Ve = PtrAirVeh.h_matrix.m01 * U + PtrAirVeh.h_matrix.m11 * V + PtrAirVeh.h_matrix.m21 * W;
			PtrAirVeh.Vd = PtrAirVeh.h_matrix.m02 * U + PtrAirVeh.h_matrix.m12 * V + PtrAirVeh.h_matrix.m22 * W;
		}
		#endregion
		#region void FGQuaternionNormalize(Vector4 Q)
		/// <summary>
		/// Returns a unit-length copy of Q. When the length is already within float rounding of 1,
		/// or is 0, it scales by 2/(1+len²), a first-order correction that gives 1 for len 1 and 2
		/// for len 0, so a zero quaternion stays zero. Otherwise it divides by the length: a length
		/// of 2 scales every component by 0.5.
		/// </summary>
		public Vector4 FGQuaternion_Normalize(Vector4 Q)
		{
		// Tests if quaternion is normalized
			double val = Mathf.Sqrt((float)(Q[0] * Q[0] + Q[1] * Q[1] + Q[2] * Q[2] + Q[3] * Q[3]));
			float tempv = ((float)val);
			double length;
			Vector4 tmp = Q;
		// Normalises quaternion if its norm deviates from 1 by more than 10^-8.
			if ((val == 0.0f) || (Mathf.Abs(1.0f - (tempv * tempv)) < 2.1073424E-08)) length = 2.0f/(1.0f+val*val);
			else length =  1.0f/val; 

			tmp[0] = (float)(tmp[0]* length);
			tmp[1] = (float)(tmp[1] * length);
			tmp[2] = (float)(tmp[2] * length);
			tmp[3] = (float)(tmp[3] * length);

			return tmp;
		}
		#endregion
		#region void FGQuaternionInitializeFromEulerAngles(double phi,double tht,double psi)
		/// <summary>
		/// Builds the orientation quaternion from half-angles of the three input angles and
		/// normalises it. The local names do not match the parameters: yPhi2 holds half of tht, and
		/// yTht2 holds half of phi. Callers pass transform angles converted to radians, with z as
		/// phi, x as theta and y as psi.
		/// </summary>
		public void FGQuaternion_InitializeFromEulerAngles(double phi, double tht, double psi)
		{
			// Initializes the vehicle orientation quaternion from the vehicle Euler angles.
			// IMPORTANT: The euler angles are in radians.
			double yPhi2 = 0.5f * tht;
			double yPsi2 = 0.5f * psi;
			double yTht2 = 0.5f * phi;
			double sphi = Mathf.Sin((float)yPhi2);
			double spsi = Mathf.Sin((float)yPsi2);
			double stht = Mathf.Sin((float)yTht2);
			double cphi = Mathf.Cos((float)yPhi2);
			double cpsi = Mathf.Cos((float)yPsi2);
			double ctht = Mathf.Cos((float)yTht2);


			Vector4 q = new Vector4();
			q[0] = (float)(cphi*cpsi*ctht + sphi*spsi*stht);//quaternion.x -> norm.x
			q[1] = (float)(stht*cphi*cpsi - ctht*sphi*spsi);//quaternion.y -> norm.y
			q[2] = (float)(ctht*sphi*cpsi + stht*cphi*spsi);//quaternion.z -> norm.z
			q[3] = (float)(cphi*spsi*ctht - sphi*cpsi*stht);

		// Normalizes the quaternion.
			PtrAirVeh.quat = FGQuaternion_Normalize(q);
		}
		#endregion
		#region void FGQuaternionMatrix(Vector4 data)
		/// <summary>
		/// Fills the full 4×4 h_matrix from a quaternion, including the homogeneous bottom row.
		/// Unlike FGPosition it does not update Vn, Ve, Vd. ResetAero and test_model call it after
		/// seeding the quaternion and before reading Euler angles back.
		/// </summary>
		public void FGQuaternion_matrix(Vector4 data)
		{
	// Computes the transformation matrix from the vehicle orientation quaternion.

			double q0 = data[0];
			double q1 = data[1];
			double q2 = data[2];
			double q3 = data[3];

			double two_qr = q0*q0;
			double two_qi = q1*q1;
			double two_qj = q2*q2;
			double two_qk = q3*q3;

			double q0q1 = q0*q1;
			double q0q2 = q0*q2;
			double q0q3 = q0*q3;
			double q1q2 = q1*q2;
			double q1q3 = q1*q3;
			double q2q3 = q2*q3;
	
		// Transformation matrix - float checking maybe different to double checking
			PtrAirVeh.h_matrix.m00 = (float)(two_qr + two_qi - two_qj - two_qk);
			PtrAirVeh.h_matrix.m01 = (float)(2f*(q1q2 + q0q3));
			PtrAirVeh.h_matrix.m02 = (float)(2f*(q1q3 - q0q2));
			PtrAirVeh.h_matrix.m10 = (float)(2f*(q1q2 - q0q3));
			PtrAirVeh.h_matrix.m11 = (float)(two_qr - two_qi + two_qj - two_qk);
			PtrAirVeh.h_matrix.m12 = (float)(2f*(q2q3 + q0q1));
			PtrAirVeh.h_matrix.m20 = (float)(2f*(q1q3 + q0q2));
			PtrAirVeh.h_matrix.m21 = (float)(2f*(q2q3 - q0q1));
			PtrAirVeh.h_matrix.m22 = (float)(two_qr - two_qi - two_qj + two_qk);

			PtrAirVeh.h_matrix.m30 = 0f;
			PtrAirVeh.h_matrix.m31 = 0f;
			PtrAirVeh.h_matrix.m32 = 0f;
			PtrAirVeh.h_matrix.m33 = 1.0f;
		}
		#endregion
		#region void FGQuaternionToEulerAngles()
		public void FGQuaternion_to_euler_angles()
		{
	// Calculates the vehicle Euler angles from the vehicle orientation quaternion.
	// IMPORTANT: Make sure to update the quaternions before you call this.

			Vector3 euler_ang = new Vector3();
			// Zero m22 or m00 are nudged to 1e-7 in the stored matrix itself. Atan2 then sees a
			// tiny positive denominator, so a zero numerator still gives angle 0.
			if (PtrAirVeh.h_matrix.m22 == 0) PtrAirVeh.h_matrix.m22 = (float)1e-7f;
			if (PtrAirVeh.h_matrix.m00 == 0) PtrAirVeh.h_matrix.m00 = (float)1e-7f;

			euler_ang[ePhi] = Mathf.Atan2(PtrAirVeh.h_matrix.m12, PtrAirVeh.h_matrix.m22);
			euler_ang[eTht] = Mathf.Asin(-PtrAirVeh.h_matrix.m02);
			euler_ang[ePsi] = Mathf.Atan2(PtrAirVeh.h_matrix.m01, PtrAirVeh.h_matrix.m00);

			if (euler_ang[ePsi] < 0) euler_ang[ePsi] = euler_ang[ePsi] + PI_TIMES_2;

			// Overwrites the whole euler_angles vector; the sines, cosines and degree values below
			// are all derived from it.
			PtrAirVeh.euler_angles = euler_ang;

			// Calculate trigonometric functions for plane angles.
			PtrAirVeh.sroll = Mathf.Sin(PtrAirVeh.euler_angles[ePhi]);
			PtrAirVeh.sptch = Mathf.Sin(PtrAirVeh.euler_angles[eTht]);
			PtrAirVeh.shdg = Mathf.Sin(PtrAirVeh.euler_angles[ePsi]);
			PtrAirVeh.croll = Mathf.Cos(PtrAirVeh.euler_angles[ePhi]);
			PtrAirVeh.cptch = Mathf.Cos(PtrAirVeh.euler_angles[eTht]);
			PtrAirVeh.chdg = Mathf.Cos(PtrAirVeh.euler_angles[ePsi]);

			PtrAirVeh.roll = PtrAirVeh.euler_angles[ePhi] * RAD_TO_DEG; //Convert from Radian to Degrees
			PtrAirVeh.ptch = PtrAirVeh.euler_angles[eTht] * RAD_TO_DEG;//Convert from Radian to Degrees
			PtrAirVeh.hdg = PtrAirVeh.euler_angles[ePsi] * RAD_TO_DEG; //Convert from Radian to Degrees
		
		}
		#endregion
     /// <summary>
     /// Check the value.
     /// </summary>
     /// <param name="t">Number for check.</param>
        public float CheckValue(float t,float Lim)
        {
        	// Sanitises a value for the integrator. NaN becomes 0, anything beyond ±Lim is
        	// clamped, and magnitudes under 1e-6 become +1e-6. For example, -5000.5 with Lim 5000
        	// gives -5000, while 0 and -1e-7 both give 1e-6, so the result is never exactly zero.
        	float temp = t;
            if (float.IsNaN(temp)) temp = 0;
        	if (Mathf.Abs(temp) > Lim)
				temp = Mathf.Sign(temp) * Lim;
            if (Mathf.Abs(temp) < 0.000001f) temp = 0.000001f * 1;
            return temp;
        }
		/// <summary>
		/// Stall speed lowered by flap setting: with Vs 49, flap position 1 gives 44 and position 2
		/// gives 39; any other value, including fractional ones, gives 49.
		/// </summary>
		public float CheckValueVs(){
			if (positionFlap == 1)
				return PtrAirData.Vs-5;
			else if (positionFlap == 2) 
				return PtrAirData.Vs-10;
			else return PtrAirData.Vs;
		}
		
		/// <summary>
		/// Grounded means at or below the spawn height. FixedUpdate clamps the transform to
		/// GroundInit-0.01, so a clamped aircraft stays grounded.
		/// </summary>
		public bool isGround()
		{
			//Y Up
	        bool ground = !(transform.position.y > GroundInit);
			return ground;
	 	}
		
		public bool isFly(){
			// Flying requires more than 3 units above GroundInit. Between 0 and 3 units up the
			// aircraft is neither grounded nor flying, so ground handling, stall cuts and
			// auto-rudder flight logic all stand aside there.
			return transform.position.y - GroundInit > 3;
		}

     /// <summary>
     /// This is the main function to calculate aerodynamos and forces
     /// </summary>
     /// <param name="deltatime">Time for this instant (Delta)</param>
		public void Aero_model(double deltatime, int loop)
		{
			// Runs one fixed step of the flight model in `loop` sub-steps. Each sub-step computes
			// aero angles, coefficients, forces and moments. It then integrates body velocities
			// and rates with the trapezoid rule against the previous derivatives, and calls
			// FGTranslation, FGRotation and FGPosition in that order. After the loop, Euler angles
			// and world velocities are refreshed once.
			if ((null == PtrAirData) || (null == PtrAirVeh))
				 print("****error : null pointer sent to aero.c****\n\n");
			else
			{
				//Weight - Force = mass * gravity
                double masa = PtrAirData.mass;
                double gravity = GRAVITY;
                double mg = masa * gravity;

				// g-load uses the lift from the previous call, since lift is recomputed only
				// inside the sub-step loop.
				PtrAirVeh.gfor = PtrAirVeh.lift/mg;

				//velocity coefficient - term
				double V = Mathf.Sqrt((float)(PtrAirVeh.v*PtrAirVeh.v+PtrAirVeh.w*PtrAirVeh.w+PtrAirVeh.u*PtrAirVeh.u));

				// Ground-frame speed times FT_TO_NM times 3600: 100 ft/s gives about 68.2. Every
				// stall and ground-roll threshold below compares against this value.
				Vel_Knots = Mathf.Sqrt((float)(PtrAirVeh.Vn*PtrAirVeh.Vn+PtrAirVeh.Ve*PtrAirVeh.Ve+PtrAirVeh.Vd*PtrAirVeh.Vd))*FT_TO_NM*3600;
				//Density for aproximate
				double ro  = DENSITYSL;
				// Density is fixed at sea level, so ro_ALT is always 1 and thrust does not vary
				// with altitude.
				double ro_ALT = ro / DENSITYSL;

				//Engine response: dthrust follows the throttle, rpm follows dthrust
				if(dthrust < PtrAirVeh.thro) dthrust += PtrAirData.DeltaThrust*dtht;
				if(dthrust > PtrAirVeh.thro) dthrust -= PtrAirData.DeltaThrust*dtht;
				double diff = dthrust - PtrAirVeh.rpm;
				// rpm closes deltatime/2 of its gap to dthrust per call: at 0.02 s that is 1% per
				// call, a first-order lag.
				diff = diff/(2/deltatime);
				PtrAirVeh.rpm += diff;

				double thrust = 0.0;
				double power_hp = 0.0;
				double dat1 = 0.0;
				if (0 == PtrAirData.iclass)  // PROPELLER
				{
				    // Speed is floored at 10 ft/s as the divisor, so thrust stays finite at rest.
				    double rpm_2 = V;
				    if (V < 10) rpm_2 = 10;
					power_hp = PROP_EFFIC * PtrAirData.horsepwr;												// Eff. * horsepwr
					// Example for C185: 180 hp gives power_hp 144, times 550 gives 79200. At rpm
					// 0.5, (2.75)³ is about 20.80, so at V 100, dat1 is about 16471 and thrust
					// about 8236.
					dat1 = Mathf.Pow((float)(PtrAirVeh.rpm *5.5f), (float)3) * (power_hp * HPR2THRUST) / rpm_2;	// rpm^3 * ((550 * (Eff*hp)) / V)
				  	thrust = dat1 * PtrAirVeh.rpm * ro_ALT;															// thrust * rpm * ro_ALT
				}
				else 												// JET ENGINE
				{
					// The jet takes the larger of the two ratings: mil when max is not above it,
					// otherwise max.
					if (PtrAirData.max <= PtrAirData.mil)										//Max thrust can't be minor than mil thrust
						thrust = PtrAirData.mil*PtrAirVeh.rpm * ro_ALT;							// Thrust mil * RPM * ro (altitud)
					else thrust = PtrAirData.max*PtrAirVeh.rpm*ro_ALT;  							// Thrust Max * RPM * ro (altitud)
				}
				rpm = PtrAirVeh.rpm;
				double aileron = PtrAirVeh.ail*PtrAirData.def_ail;											//Based on Pitched						//aileron 
				double rudder = PtrAirVeh.rud*PtrAirData.def_rud;												//Based on Pitched						//rudder
				// The elevator angle adds the stick deflection, pilot trim scaled by def_elevtrim,
				// and the model's fixed trim_elev.
				double elevator = PtrAirVeh.elev*PtrAirData.def_elev + (PtrAirData.def_elevtrim * trimValue) + PtrAirData.trim_elev;	//Based on Pitched						//elevator 
				
				//Loop command
				double dt;
				double be = loop;
				// Each sub-step covers deltatime/loop: with 0.02 s and loop 10 that is 0.002 s. A
				// loop of 0 or less skips the body entirely.
				dt = deltatime * 1 * 1 / be; 
				
				//Aerodynamic calculation
				for (int i = 0; (double)i < be; i++)
				{
					double u = PtrAirVeh.u;
					double v = PtrAirVeh.v;
					double angleThrust = PtrAirVeh.w;
					float fuu = (float)PtrAirVeh.u;
					gamma = 0.0f;
					if (angleThrust != 0) alpha = u*u <= 0 ? 0.0f : Mathf.Atan2((float) angleThrust , (float)u);//Ajuste Angle of attack - Angulo de ataque
					else alpha = 0.0f;
					if (v != 0) beta = u*u+angleThrust*angleThrust <= 0? 0.0f : Mathf.Atan2((float)v, (float)((Mathf.Abs(fuu) / u)*Mathf.Sqrt((float)(u * u + angleThrust * angleThrust))));// e sideslip - deslizamiento
					else beta = 0.0f;
					PtrAirVeh.sideslip = beta;
					aoa = alpha;
					//Product of speed by itself (squared)
					V = Mathf.Sqrt((float)(PtrAirVeh.v*PtrAirVeh.v+PtrAirVeh.w*PtrAirVeh.w+PtrAirVeh.u*PtrAirVeh.u));
					t_float = (float)V;
					// V is a square root and so never negative, and Mathf.Sign(0) is 1, so this
					// floors V at 1e-4. That keeps b/(2V) and c/(2V) finite.
					if(Mathf.Abs(t_float) < 0.0001f)
					V = 0.0001f* Mathf.Sign(t_float);
				
					double sl = Mathf.Sin((float)PtrAirVeh.sideslip);
					double cl = Mathf.Cos((float)PtrAirVeh.sideslip);
					
					//The Commanded and Actual Plane angles give us the aero angles during the flight.
					double cl1 = Mathf.Cos((float)aoa);
					double sl1 = Mathf.Sin((float)aoa);
					
					// Change in angle of attack since the previous sub-step, feeding the
					// alpha-rate lift and pitch terms.
					PtrAirVeh.d_ang_atk = aoa - PtrAirVeh.ang_atk;
					PtrAirVeh.ang_atk = aoa;
			
					//Dynamic Force 
					double qbar = 0.5 * ro * ((V) * V);	// Dynamic Pressure de/sa ro is air drag
					//Real Forces
					double qS = qbar * PtrAirData.S;			// Base force = Dynamic Pressure * wing surface
					double qSc = qS * PtrAirData.c;				// Momentum force = Base force * wing front surface
					double qSb = qS * PtrAirData.b;				// Momentum Side-Armor Surface = Base force * wing Side Surface

					double qSb_2V = PtrAirData.b / (2 * V);
					double qSc_2V = PtrAirData.c / (2 * V);
						
					double C_Lift = PtrAirData.CLo +
						(PtrAirData.CLa * PtrAirVeh.ang_atk) +
						(PtrAirData.CLq * PtrAirVeh.q * qSc_2V) +
						(PtrAirData.CLdalpha * PtrAirVeh.d_ang_atk * qSc_2V) +
						(PtrAirData.CLde * elevator) +
						(PtrAirData.CL_df * positionFlap);
					
					PtrAirVeh.lift = C_Lift * qS;
					   
					// Despite the name, this is the gear term: 1 when the gear is down, which adds
					// CD_dg drag and CM_dg pitch.
					int flapsDrag = 0;
    				if (gearUp) flapsDrag = 0;
                     else flapsDrag = 1;
					
					
					double C_Drag = (PtrAirData.CDo + (PtrAirData.CDa * PtrAirVeh.ang_atk)) +
							(PtrAirData.CD_df * positionFlap)+
							(PtrAirData.CD_dg * flapsDrag);
					
					PtrAirVeh.drag = C_Drag * qS;

					double C_sideForce =  (PtrAirData.CYb * PtrAirVeh.sideslip) +
								      (PtrAirData.CYdr * rudder );
					
					PtrAirVeh.sideforce = C_sideForce * qS;
					
					// At or below the flap-adjusted stall speed while flying, lift is dropped
					// entirely for this sub-step.
					if(Vel_Knots <= CheckValueVs() && isFly()) {
						PtrAirVeh.lift = 0;
					}
					
					double cosa = Mathf.Cos((float)alpha);						//Aerodynamic components
					double sena = Mathf.Sin((float)alpha);						//Aerodynamic components
					double cosb = Mathf.Cos((float)beta);						//Aerodynamic components
					double senb = Mathf.Sin((float)beta);						//Aerodynamic components
					
					//Fuerzas Aerodinamicas en ejes del viento
					PtrAirVeh.Fx =-PtrAirVeh.drag*cosa*cosb -PtrAirVeh.sideforce*cosa*senb + PtrAirVeh.lift*sena;

					// sumF comes out 0 on both branches, so no explicit weight term enters Fz;
					// gravity enters only through the c2 acceleration below.
					double sumF = 0;
					if(Vel_Knots < CheckValueVs() && isFly())
						sumF = mg * 0;
					else sumF = 0;
					
					PtrAirVeh.Fy = -PtrAirVeh.drag*senb + PtrAirVeh.sideforce*cosb;
					
					// The ground reaction is a spring term plus a damper on vertical speed while
					// grounded, and zero otherwise.
					if(isGround())
						PtrAirData.GroundReactionForce = (float)(1.3f * SPRING_K + PtrAirVeh.Vd * DAMPER_K);
						else PtrAirData.GroundReactionForce = 0;

					// Below 80% of stall speed while flying, the aerodynamic normal force is
					// replaced by sumF.
					if (Vel_Knots < CheckValueVs() * 0.8f && isFly())
						PtrAirVeh.Fz = (float)sumF;
					else
					{
						PtrAirVeh.Fz = (float)(
										-PtrAirVeh.drag*sena*cosb-//Drag Aero - Drag*Angle aoa*beta
										 PtrAirVeh.sideforce*sena*senb-//Force*angle aoa*
										 PtrAirVeh.lift*cosa +//Lift - Earth force
										 sumF +						//Gravity Force - Weight
										 PtrAirData.GroundReactionForce  //Ground Force - Ground Reaction Force
										);
					}
					
					PtrAirVeh.L =              (PtrAirData.CLb * PtrAirVeh.sideslip+//lift
										   PtrAirData.CLp * PtrAirVeh.p * qSb_2V+//
										   PtrAirData.CLr * PtrAirVeh.r * qSb_2V+
										   PtrAirData.CLda * aileron        +
										   PtrAirData.CLdr * rudder         )	*
										  qSb;

					double CM = 0;
					// During the 75%–100% stall-speed band of the ground roll, a throttle-driven
					// pitch term (CM_dth*dthrust) is added.
					if (Vel_Knots > CheckValueVs() * 0.75f && Vel_Knots < CheckValueVs() && isGround()) 
						CM = PtrAirData.CM_dth * dthrust;
					else CM = 0;
						
					PtrAirVeh.M = (PtrAirData.CMo +                      //Moment of Pitch
					               PtrAirData.CMa * PtrAirVeh.ang_atk + //Angle of attack
					               PtrAirData.CMq * PtrAirVeh.q * qSc_2V +//Rate of Pitch to PtrAirVeh.chord 
					               PtrAirData.CMda * PtrAirVeh.d_ang_atk * qSc_2V +//rate of angle of attack
					               PtrAirData.CMde * elevator + //elevator response
					               PtrAirData.CM_df * PtrAirVeh.flaps + //flaps response
					               PtrAirData.CM_dg * flapsDrag + CM
					              ) * qSc;
					
					PtrAirVeh.N =        (PtrAirData.CNb * PtrAirVeh.sideslip +
					                      PtrAirData.CNp * PtrAirVeh.p * qSb_2V +
					                      PtrAirData.CNr * PtrAirVeh.r * qSb_2V +
					                      PtrAirData.CNda * aileron        +
					                      PtrAirData.CNdr * rudder         ) *
					                     qSb;
					
					//Pitch and speed Thrust
					float climbForce = 0.0f;
					float breaks = 0.0f;
					float FxGround = 0f;
					float vel = 0f;
					// When flying slower than 80% of stall speed, an extra 90% of shaft-power
					// force pushes forward.
					if (isFly() && !(Vel_Knots >= CheckValueVs() * 0.8f))
						vel = (float)(power_hp * HPR2THRUST * 0.9f);
					else vel = 0;
					
					// Above stall speed, a force proportional to sin(pitch) times SpeedVSI is
					// subtracted: climbing slows the aircraft and diving speeds it up.
					if(isFly() && !(Vel_Knots <= CheckValueVs()))
						climbForce = (float)(power_hp * HPR2THRUST * PtrAirVeh.sptch * PtrAirData.SpeedVSI);
					else climbForce = 0;
					
					// Brakes and ground friction act only while grounded, moving, and below 75% of
					// stall speed. Braking scales with dat1, so it depends on the current rpm.
					if(Vel_Knots > 0 && !(Vel_Knots >= CheckValueVs() * 0.75f)  && isGround())
						breaks = (float)(brakeValue * dat1 * PtrAirData.FactorBrake);
					else breaks = 0;
					
					if(Vel_Knots > 0 && !(Vel_Knots >= CheckValueVs() * 0.75f) && isGround())
						FxGround = PtrAirData.FxGround;
					else FxGround = 0;

					PtrAirVeh.Fx += thrust - breaks - climbForce - FxGround + vel;									 //Thrust Force - Derivate 
					T_thrust = thrust;
					
					// Body-axis accelerations: rotational coupling terms, force over mass, and the
					// gravity components from pitch and roll sines and cosines.
					double c0 = PtrAirVeh.v*PtrAirVeh.r - PtrAirVeh.w*PtrAirVeh.q + PtrAirVeh.Fx / masa - gravity*PtrAirVeh.sptch;
					double c1 = PtrAirVeh.p*PtrAirVeh.w - PtrAirVeh.r*PtrAirVeh.u + PtrAirVeh.Fy / masa + gravity*PtrAirVeh.sroll*PtrAirVeh.cptch;
					double c2 = PtrAirVeh.u*PtrAirVeh.q - PtrAirVeh.v*PtrAirVeh.p + PtrAirVeh.Fz / masa + gravity*PtrAirVeh.croll*PtrAirVeh.cptch;
					
					// CheckValue also turns an exact zero into 1e-6, so the stored derivatives
					// never read as zero.
					c0 = CheckValue((float)c0, MAX_VELOCITY);
					c1 = CheckValue((float)c1, MAX_VELOCITY);
					c2 = CheckValue((float)c2, MAX_VELOCITY);
					
					//Angular speed derivative Change - Rotation calculation
					//0 - Roll
					//1 - Yaw
					double d0=0;
					double d1=0;

					// Roll and yaw are coupled through Ixz, so they are solved together; the
					// divisor Ix*Iz - Ixz² is the determinant of that 2×2 inertia block.
					d0 = (PtrAirVeh.L+PtrAirData.Ixz*PtrAirVeh.p*PtrAirVeh.q-(PtrAirData.Iz-PtrAirData.Iy)*PtrAirVeh.r*PtrAirVeh.q);
					d1 = (PtrAirVeh.N-(PtrAirData.Iy-PtrAirData.Ix)*PtrAirVeh.p*PtrAirVeh.q-PtrAirData.Ixz*PtrAirVeh.r*PtrAirVeh.q);
					
					double Di = (d0*PtrAirData.Iz+d1*PtrAirData.Ixz)/((PtrAirData.Ix*PtrAirData.Iz-PtrAirData.Ixz*PtrAirData.Ixz));
					double Dj = (PtrAirVeh.M - (PtrAirData.Ix-PtrAirData.Iz)*PtrAirVeh.p*PtrAirVeh.r-PtrAirData.Ixz*(PtrAirVeh.p*PtrAirVeh.p-PtrAirVeh.r*PtrAirVeh.r))/PtrAirData.Iy;
					double Dk = (d1*PtrAirData.Ix+d0*PtrAirData.Ixz)/((PtrAirData.Ix*PtrAirData.Iz-PtrAirData.Ixz*PtrAirData.Ixz));

					Di = CheckValue((float)Di, MAX_ROTATION_VELOCITY);
					Dj = CheckValue((float)Dj, MAX_ROTATION_VELOCITY);
					Dk = CheckValue((float)Dk, MAX_ROTATION_VELOCITY);

					// The trapezoid rule averages the derivative stored on the previous sub-step
					// with the new one; the new one is then stored for the next pass.
					PtrAirVeh.u += ((PtrAirVeh.udot+c0)/(2.0f)*dt);
					PtrAirVeh.v += ((PtrAirVeh.vdot+c1)/(2.0f)*dt);
					PtrAirVeh.w += ((PtrAirVeh.wdot+c2)/(2.0f)*dt);

					PtrAirVeh.p += ((PtrAirVeh.pdot+Di)/(2.0f)*dt);
					PtrAirVeh.q += ((PtrAirVeh.qdot+Dj)/(2.0f)*dt);
					PtrAirVeh.r += ((PtrAirVeh.rdot+Dk)/(2.0f)*dt);
					
					
					PtrAirVeh.udot = c0;
					PtrAirVeh.vdot = c1;
					PtrAirVeh.wdot = c2;
		
					PtrAirVeh.pdot = Di;
					PtrAirVeh.qdot = Dj;
					PtrAirVeh.rdot = Dk;
					
					// FGTranslation advances u, v, w a second time from the stored derivatives and
					// refreshes alpha and beta. FGRotation turns the rates into the quaternion,
					// and FGPosition rebuilds h_matrix and Vn, Ve, Vd.
					FGTranslation_FGTranslation(PtrAirVeh.udot, PtrAirVeh.vdot, PtrAirVeh.wdot, dt);
					FGRotation_FGRotation(dt);
					FGPosition_FGPosition();
				} 

				FGQuaternion_to_euler_angles();
				UVW_wrt_from_matrix(PtrAirVeh.u, PtrAirVeh.v, PtrAirVeh.w);
				Vector4 Y = new Vector4();
				//Rotation Matrix - Velocity applied
				Y[0] = (float)PtrAirVeh.u;
				Y[1] = (float)-(PtrAirVeh.v);
				Y[2] = (float)PtrAirVeh.w;
				Vector3 temp;
				
				temp = PtrAirVeh.h_matrix * Y;
				Vector3 X = new Vector3();
				X[0] = temp[0];
				X[1] = temp[1];
				X[2] = temp[2];
				
				PtrAirVeh.vwor_wtr = X;
			}
		}

     /// <summary>
     /// Reset Avitar 
     /// </summary>
		public void ResetAero() {
            // Re-seeds orientation from the transform's current local angles, with z as roll, x as
            // pitch and y as heading. It then rebuilds the matrix and Euler angles and zeroes all
            // six derivatives. Velocities and rates are left as they are.
            Phi0 = transform.localEulerAngles.z;
            Theta0 = transform.localEulerAngles.x;
            Psi0 = transform.localEulerAngles.y;

            FGQuaternion_InitializeFromEulerAngles(Phi0 * DEG_TO_RAD,
								                   Theta0 * DEG_TO_RAD,
								                   Psi0 * DEG_TO_RAD);
            FGQuaternion_matrix(PtrAirVeh.quat);
            FGQuaternion_to_euler_angles();
            PtrAirVeh.pdot =
                PtrAirVeh.qdot =
                PtrAirVeh.rdot = 0;
            PtrAirVeh.udot =
                PtrAirVeh.vdot =
                PtrAirVeh.wdot = 0;
        }
		

     /// <summary>
     /// Applies the control inputs and runs the aerodynamic model
     /// For Quaternion: (0:r, 1:i, 2:j, 3:k)
     /// </summary>
		public void test_model(float dth, int loop)
		{
    		// Maps stick commands onto PtrAirVeh through the model's factor_def_* scales, runs
    		// one-time setup when init is 0, then runs Aero_model for the step.
    		PtrAirVeh.thro = fThrust;
            PtrAirVeh.ail = fAleron * PtrAirData.factor_def_a;
            PtrAirVeh.rud = fRudder*PtrAirData.factor_def_r ;
            PtrAirVeh.elev = fElevador*PtrAirData.factor_def_e; 
    

            if (init == 0)
            {
            	init = (-1);
            	PtrAirVeh.u = PtrAirVeh.v = PtrAirVeh.w = 0;
            	PtrAirVeh.p = PtrAirVeh.q = PtrAirVeh.r = 0;
            	PtrAirVeh.pdot = PtrAirVeh.qdot = PtrAirVeh.rdot = 0;
            	PtrAirVeh.udot = PtrAirVeh.vdot = PtrAirVeh.wdot = 0;
				
				PtrAirVeh.ptch =
				PtrAirVeh.roll =
				PtrAirVeh.hdg = 0;

				fAleron = 0;
				fRudder = 0;
				fElevador = 0;
				fThrust = MinThrust;
				PtrAirVeh.w = 0;
				PtrAirVeh.v = 0;
				// Forward speed starts at 1e-4 instead of 0, so the first angle and speed
				// computations do not begin from a zero vector.
				PtrAirVeh.u = 0.0001f;
				AutoRudder = true;
			
				//Activate Rigidbody
				GetComponent<Rigidbody>().mass = (float)PtrAirData.mass;
				// A kinematic body without gravity lets FixedUpdate move the transform directly,
				// with no physics engine forces on top.
				GetComponent<Rigidbody>().isKinematic = true;
				GetComponent<Rigidbody>().useGravity = false;
				//Initialization of Ground
				if (tempSettings != null) {
					// startingPoint 0 spawns on the ground at the current height. Any other value
					// starts airborne, with the ground 1000 units below, u 200 ft/s, and throttle
					// and engine both at 0.8, so the aircraft is well inside isFly.
					if(tempSettings.startingPoint == 0)
						GroundInit = transform.position.y;
					else {
						GroundInit = transform.position.y -1000;
	                	PtrAirVeh.u = 200;//Flight Start			    		
						fThrust = 0.8f;
            			dthrust = 0.8f;
					}
				} else GroundInit = transform.position.y;
				
				// Orientation is seeded from the transform so the model starts facing the way the
				// aircraft is placed.
				Phi0 = transform.localEulerAngles.z;
		   		Theta0 = transform.localEulerAngles.x;
		   		Psi0 = transform.localEulerAngles.y;
		            
		   		FGQuaternion_InitializeFromEulerAngles(Phi0 * DEG_TO_RAD,
						                   Theta0 * DEG_TO_RAD,
						                   Psi0 * DEG_TO_RAD);
		   		FGQuaternion_matrix(PtrAirVeh.quat);
		   		FGQuaternion_to_euler_angles();
			}
			
            Aero_model(dth, loop);
        }

		public void FixedUpdate()
		{
			// Once crashed, or while paused, the aircraft stays where it is and its state holds.
			if (joystickRight.crashed || PressP) return;
			// The right menu and the gear set these; the aero model reads them.
			brakeValue = joystickRight.brakeValue;
			trimValue = joystickRight.trimValue;
			positionFlap = joystickRight.flapPosition;
			gearUp = pAircraftAnimations.upDown;
			// The right stick sets the throttle only while the right menu's throttle section is open.
			toggleRPM(joystickRight.menuState == 3);
			Read_Input_TouchAccel();
			// dtht and loop are set after the input read, so a P-key zero from Read_Input_Keyboard
			// would be overwritten here.
			dtht = Time.fixedDeltaTime;
			loop = 10;
       
			double temp;
			Quaternion tq0;

			lastVSI = transform.position.y;
		        // Let Player control the Avitar
	        	test_model(dtht,loop);
				// The right menu shows the throttle and rpm, and the propeller turns from them.
				joystickRight.throttleValue = (int)Mathf.Round((float)fThrust * 100);
				joystickRight.minRPM = PtrAirData.minRPM;
				joystickRight.maxRPM = PtrAirData.maxRPM;
				// Display rpm maps the spool value into the model's range: with min 500 and max
				// 2500, rpm 0.5 shows 1500.
				joystickRight.rpmValue = (int)(PtrAirData.minRPM + rpm * (PtrAirData.maxRPM - PtrAirData.minRPM));
				float dt = dtht;
				
				if (PressP == false)
					{
						
						// Ground handling. While slow, the aircraft is eased to its resting pitch;
						// otherwise pitch follows q. Yaw follows r, and horizontal motion follows
						// Vn and Ve, with vertical motion allowed only at or above stall speed.
						// The transform is then clamped to the ground.
						if (isGround())
						{
							
							if(Vel_Knots < CheckValueVs() * 0.75f)
							{
								PtrAirVeh.p = 0;
								PtrAirVeh.pdot = 0;
								// Target attitude keeps the current heading, sets pitch to the
								// model's resting angle, and zeroes roll. Time.deltaTime inside
								// FixedUpdate equals the fixed step.
								tq0 = Quaternion.Euler(PtrAirData.AngleGround, transform.localRotation.eulerAngles.y, 0);
								transform.rotation = Quaternion.Slerp(transform.rotation, tq0, Time.deltaTime * 0.75f);
								float SubAngle = PtrAirData.AngleGround - transform.localRotation.eulerAngles.x;
								// Once within 0.05 degrees of the resting pitch, the quaternion is
								// re-seeded from the transform. This keeps the model's attitude in
								// step with the slerped transform.
								if (Mathf.Abs(SubAngle) < 0.05f)
								{
									Phi0 = transform.localEulerAngles.z;
									Theta0 = transform.localEulerAngles.x;
									Psi0 = transform.localEulerAngles.y;
									FGQuaternion_InitializeFromEulerAngles(Phi0 * DEG_TO_RAD, Theta0 * DEG_TO_RAD, Psi0 * DEG_TO_RAD);
									FGQuaternion_matrix(PtrAirVeh.quat);
									FGQuaternion_to_euler_angles();
								}
							}
							else transform.Rotate((float)((PtrAirVeh.q)*dtht*RAD_TO_DEG), 0.0f, 0.0f);
							
							t_u = (float)PtrAirVeh.r;
							t_u = (t_u*dtht)*RAD_TO_DEG;
							// Turns smaller than 0.1 degrees per step are dropped, which stops
							// slow yaw drift while taxiing.
							if(Mathf.Abs(t_u) < 0.1f) t_u = 0;
                            transform.Rotate(0.0f, t_u, 0.0f);
							// Below 2.5 ft/s ground speed the aircraft stops moving and its
							// controls and attitude are reset.
							if(Mathf.Sqrt((float)(PtrAirVeh.Vn*PtrAirVeh.Vn+PtrAirVeh.Ve*PtrAirVeh.Ve)) > 2.5f) {
								// Set the position
								temp = transform.position.z - (PtrAirVeh.Vn * dtht*FT_TO_METERS );
								transform.position = new Vector3( transform.position.x, transform.position.y, (float)temp);
								
								temp = transform.position.x - (PtrAirVeh.Ve * dtht * FT_TO_METERS);
								transform.position = new Vector3( (float)temp, transform.position.y, transform.position.z );
								// Below stall speed the aircraft cannot leave the ground, because
								// Vd is ignored.
								if (Vel_Knots >= CheckValueVs())
								{
									
									temp = transform.position.y - (PtrAirVeh.Vd * dtht * FT_TO_METERS);
									transform.position = new Vector3( transform.position.x, (float)temp, transform.position.z );
								}
							}
							else
							{
								//Plane Stop - Reset Aero of Aircraft
								fAleron = 0;
								fRudder = 0;
								fElevador = 0;
								ResetAero();
							}


							//Check Ground Collition. If hit or over the floor, adjust the plane to the ground
							if(transform.position.y < GroundInit)
							{
									temp = GroundInit-0.01f;
									transform.position = new Vector3( 
										transform.position.x,//Ejex 
										(float)temp,//Posicion del avión, en Ejey 
										transform.position.z				
									);	
							}

						}//End if Ground
						// Air handling. The transform applies pitch, then roll, then yaw from q, p
						// and r in local axes. It then moves along all three north/east/down
						// velocities and is clamped to the ground in the same way as the ground
						// branch.
						if(!isGround())
						{
						//Rotation of plane
						transform.Rotate((float)((PtrAirVeh.q)*dt*RAD_TO_DEG), 0, 0);
						transform.Rotate(0, 0, (float)((PtrAirVeh.p)*dt*RAD_TO_DEG));
						transform.Rotate(0, (float)((PtrAirVeh.r)*dt*RAD_TO_DEG), 0);
							//Change Position of the plane by using the delta time
							temp = transform.position.z - (PtrAirVeh.Vn * dt * FT_TO_METERS);
							transform.position = new Vector3( transform.position.x, transform.position.y, (float)temp);
							
							temp = transform.position.x - (PtrAirVeh.Ve * dt * FT_TO_METERS);

							transform.position = new Vector3( (float)temp, transform.position.y, transform.position.z );
							    
							    temp = transform.position.y - (PtrAirVeh.Vd * dt * FT_TO_METERS);
								
								transform.position = new Vector3( transform.position.x, (float)temp, transform.position.z );
							//Check if lower than a defined value can't go - Check Ground collision for rotation
							if(transform.position.y < GroundInit)
							{
									temp = GroundInit-0.01f;
									transform.position = new Vector3( 
										transform.position.x,//Ejex 
										(float)temp,//Posicion del avión, en Ejey 
										transform.position.z				
									);	
							}
								
						}
						
					}//End if Fly
					// Positive VSI means the aircraft lost height this step.
					VSI = lastVSI - transform.position.y;
			
		}
		
		public void Start()
		{
			// AircraftConfig must be on the same GameObject, because PtrAirData is read from it
			// immediately.
			pObjAircraftConfig = (AircraftConfig)gameObject.GetComponent("AircraftConfig");
			pAircraftAnimations = (AircraftAnimations)gameObject.GetComponent("AircraftAnimations");
            PtrAirData = pObjAircraftConfig.PtrAirData;
				
			// Settings and the joysticks are looked up by object name; a missing Settings object
			// leaves tempSettings null, which the input and setup code check for.
			GameObject tempGameObj = GameObject.Find("GameSettings");
			if (tempGameObj != null)
				tempSettings = (Settings)tempGameObj.GetComponent("Settings");
			
			joyLeft = GameObject.Find("ModifiedJoystickLEFT");
			joyRight = GameObject.Find("ModifiedJoystickRIGHT");
			
			if (joyLeft != null) joystickLeft = (ModifiedJoystick) joyLeft.GetComponent("ModifiedJoystick");
			if (joyRight != null) joystickRight = (ModifiedJoystick) joyRight.GetComponent("ModifiedJoystick");
			// The sensitivity buttons map 1..4 to 0.5..2.
			if (tempSettings != null && joystickLeft != null) joystickLeft.multiplicador = tempSettings.controlerSensitivity * 0.5f;
		}
		
		//Main functions: Update is called once per frame
		public void Update () 
		{	
		}
		
		//For Control Setup
		public void Main()
		{
			// Truncates Gravity to an int and keeps it in SavedGravity.
			SavedGravity = (int)Gravity;
		}
}
