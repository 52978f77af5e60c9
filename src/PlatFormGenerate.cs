/*
 * Builds a row of 2D platforms at startup, keeps them in a queue and recycles them as they leave
 * the main camera's view, while also pooling pickups and hit effects. Start chooses the source:
 * prefab instances, or GameObjects built from sprites loaded from Resources. InitialMainGeneration
 * lays these out left to right, records each platform's target x in its RampMoveLeft and parks it
 * 10 units further right. Update hands off-screen platforms to ReGenerateItemRamp, which, when
 * platforms are parented here, moves the front of the queue past the rearmost one, then activates
 * the next platform. When the rearmost target reaches ReGenerateXPoint and nothing is moving,
 * Update shifts the camera, platforms, sticks, player and pickups left together, and
 * XForwardValue, LastPlatformWidth and GapTwoPlatForms carry placement state between these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatFormGenerate : MonoBehaviour {
	/// <summary>
	/// Set in Awake; ReGenerateItemRamp uses its transform to convert a parented platform's local x
	/// to world x.
	/// </summary>
	public static PlatFormGenerate instance;
    public enum GenerateSystem{
		UsePrefab,
		CustomSprite
	}
	public enum BackGroundMode{
		VillageMode,
		CityMode,
		NightMode
	}
    public enum CollisionType{
        BoxColliderType,
        PolyGonColliderType
    }
    public enum WidthType
    {
        Random,
        None
    }
    public enum GenerateMode
    {
        Randomly,
        AscendingSequence,
        DesendingSequence
    }
    public enum StopSystem
    {
        None,
        Begin,
        Middle,
        End,
        BegMidEnd,
        BegMid,
        MidEnd,
        BegEnd
    }

    /// <summary>
    /// The platform placed second at startup, shifted left by HeroOffSet and left inactive unless
    /// the RestartLevel preference is 1.
    /// </summary>
    public GameObject secondRamp;
    public bool PlatFormMoveLeft;
    /// <summary>
    /// StartX offsets only the first platform; StartY is the y of every sprite-built platform,
    /// while prefab platforms keep their own y.
    /// </summary>
    public float PlatFormGenerationStartX, PlatFormGenerationStartY;
	public bool MakeGenerationToThisGameObject;
	/// <summary>
	/// HeroOffSet pulls the second platform left at startup; ReGenerateXPoint is the XForwardValue
	/// at which Update shifts all coordinates back toward zero.
	/// </summary>
	public float HeroOffSet = 2, ReGenerateXPoint = 100;
	/// <summary>
	/// Index into WorkingPlatForms of the platform Update tests for visibility; if it is not below
	/// the queue length, Update does nothing.
	/// </summary>
	public int ObjectNumberForCamera;
	/// <summary>
	/// The camera x captured at a shift; every repositioned object moves left by this amount.
	/// </summary>
	public float MinusPoint;
	public bool RePositioningWorking;
	// For Random Sizes
	public float RandomMin=2, RandomMax=5;
	/// <summary>
	/// When set, GapTwoPlatForms is redrawn from RandomMin..RandomMax for each platform, so one
	/// range drives both the gap and, divided by 5, the random width.
	/// </summary>
	public bool RandomGap;
	public float     GapTwoPlatForms   = 1;
    /// <summary>
    /// Target x of the most recently placed platform, in local space when platforms are parented
    /// here; the next platform is placed relative to it.
    /// </summary>
    public float XForwardValue;
    /// <summary>
    /// Holds half the collider width of the most recent platform, not the full width; it is added
    /// to the next platform's half width and the gap.
    /// </summary>
    [HideInInspector]
    public float     LastPlatformWidth;
	public int yourCraneSortingOrder = 10;
    public PhysicsMaterial2D slippery;
	public Sprite yourCrane;
	public string PlatFormsSortingLayerName = "Default";
	public int PlatFormsSortingOrder        = 1;
	/// <summary>
	/// The default -1 sets every bit, so platforms land on layer 0; a mask of 0 leaves their layer
	/// untouched.
	/// </summary>
	public LayerMask mask = -1;
	/// <summary>
	/// Player x past which the village background starts scrolling; moved by each shift and pushed
	/// ahead once scrolling starts.
	/// </summary>
	public float MoveBackGroundX = 10;
	public BackGroundMode backMode;
	public GenerateMode generateMode;
    public CollisionType ColliderSystem;
    public WidthType WidthSystem;
    public GenerateSystem generateSystem;
    public StopSystem stopSystem;
	public Sprite[] PlatFormsSprite;
	[HideInInspector]
	public GameObject[] TempPlatForms;
    public GameObject[] PlatFormPrefabs;
	/// <summary>
	/// Platforms in placement order: the front is recycled next, and the rear holds the target
	/// stored in XForwardValue.
	/// </summary>
	public Queue<GameObject> WorkingPlatForms;
    public GameObject singleRamp;
    public GameObject[] pointsObject;
	public int howManyObjects = 5;
    /// <summary>
    /// Inactive pickup instances used round-robin; it stays empty if pointsObject is null.
    /// </summary>
    public Queue<GameObject> queueOfPoints;
    // For Points
    public Queue<GameObject> queueOfEffects;
    public int totalEffect = 2;
    public Material NightMode;
    public GameObject PointEffect;
    // For Points
    public int TotalOriginalSprites = 5;
    /// <summary>
    /// ChangeIndex makes the random shuffle put the platform at IndexOfFront first; Shuffle writes
    /// into GotIndexOfFront the slot where it placed that platform.
    /// </summary>
    public bool ChangeIndex;
    public int IndexOfFront;
    public int GotIndexOfFront;
    /// <summary>
    /// The pickup shown most recently; it is hidden before the next one is taken from the pool.
    /// </summary>
    public GameObject gmePoints;
	
	void Awake()
	{ instance = this; }
	/// <summary>
	/// Both queues are created before generation because InitialMainGeneration fills them, and
	/// CustomSprite must load its sprites before building objects from them.
	/// </summary>
	void Start () {
        WorkingPlatForms = new Queue<GameObject>();
        queueOfPoints = new Queue<GameObject>();
        if (generateSystem == GenerateSystem.CustomSprite)
        {
            LoadSpriteOfModeRamp();
            CustomSpriteWork();
        }
        else if (generateSystem == GenerateSystem.UsePrefab)
        {
            if (PlatFormPrefabs.Length <= 0)
            {
                Debug.LogWarning("Set Prefabs First");
                // Returning here also skips building the effect pool below.
                return;
            }
            UserPrefabWork();
        }

        if (PointEffect != null)
        {
            // Effects are created once, off screen at x = -50, with the night material swapped in
            // for night mode.
            queueOfEffects = new Queue<GameObject>(totalEffect);
            for (int i = 0; i < totalEffect; i++)
            {
                GameObject Boom = (GameObject)GameObject.Instantiate(PointEffect, new Vector3(-50, 0), Quaternion.identity);
                if (backMode == BackGroundMode.NightMode)
                {
                    Boom.renderer.material = NightMode;
                }
                queueOfEffects.Enqueue(Boom);
            }
        }
	}
    /// <summary>
    /// Shuffles in place by swapping a random one of the first n slots into slot n-1, for n from
    /// the length down to 2. With IsNeedIndex it remembers the element first found at IndexOfFront
    /// (slot 0 if that is out of range), records in GotIndexOfFront the slot it was swapped into,
    /// then swaps that slot with slot 0. Example: length 3 with B at IndexOfFront 1; if B is drawn
    /// when n is 3 it lands in slot 2, GotIndexOfFront becomes 2, and the last swap puts B first.
    /// </summary>
    public void Shuffle<T>(T[] array,bool IsNeedIndex)
    {
        T element = array[array.Length > IndexOfFront ? IndexOfFront : 0];
        System.Random rng = new System.Random();
        for (int n = array.Length; n > 1; n--)
        {
            int k = rng.Next(n);
            T temp = array[k];
            array[k] = array[n - 1];
            if (IsNeedIndex && element.Equals(temp))
            {
                GotIndexOfFront = n - 1;
            }
            array[n - 1] = temp;
        }
        if (IsNeedIndex)
        {
            T temp = array[GotIndexOfFront];
            array[GotIndexOfFront] = array[0];
            array[0] = temp;
        }
    }
    /// <summary>
    /// True when the bounds of the first SpriteRenderer found on the object or its children
    /// intersect the main camera's frustum.
    /// </summary>
    bool SeenOnCamera(GameObject objView)
    {
        Camera camera  = Camera.main;
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, objView.GetComponentInChildren<SpriteRenderer>().bounds);
    }
	/// <summary>
	/// Moves the object right by MinusPoint, along its parent's axes when it has one; z is forced
	/// to 0.
	/// </summary>
	void NegativeOthersRePosition(GameObject other)
	{
		if(other.transform.parent != null)
		{
			other.transform.localPosition = new Vector3(other.transform.localPosition.x + MinusPoint,other.transform.localPosition.y,0);
		}
		else
		{
			other.transform.position = new Vector3(other.transform.position.x + MinusPoint,other.transform.position.y,0);
		}
	}
	/// <summary>
	/// Moves left by MinusPoint in the same way; a shift uses it for sticks, the player and
	/// pickups.
	/// </summary>
	void OthersRePosition(GameObject other)
	{
		if(other.transform.parent != null)
		{
			other.transform.localPosition = new Vector3(other.transform.localPosition.x - MinusPoint,other.transform.localPosition.y,0);
		}
		else
		{
			other.transform.position = new Vector3(other.transform.position.x - MinusPoint,other.transform.position.y,0);
		}
	}
	/// <summary>
	/// Puts the camera at x 0, keeping y and z; since everything else moves left by the old camera
	/// x, the view stays the same.
	/// </summary>
	void CameraReset()
	{
		Camera.main.camera.transform.position = new Vector3(0,Camera.main.camera.transform.position.y,Camera.main.camera.transform.position.z);
	}
	/// <summary>
	/// Recycles the front platform to the rear with a new width and, when parented here, a new
	/// place past the rearmost platform. It then activates the second platform in the queue and
	/// sometimes shows a pickup before it. The queue needs at least two platforms for ToArray()[1],
	/// and queueOfPoints must be non-empty whenever a pickup is placed.
	/// </summary>
	void ReGenerateItemRamp(Queue<GameObject> items)
	{
		GameObject dequeue = items.Dequeue();
		// TO RANDOM
		float randomWidth = Random.Range(RandomMin,RandomMax)/5;
        if (RandomGap)
        { GapTwoPlatForms = Random.Range(RandomMin,RandomMax); }
		// The new width is applied first, so the position and LastPlatformWidth below use it.
		if (WidthSystem == WidthType.Random)
        { dequeue.transform.localScale = new Vector3(randomWidth, dequeue.transform.localScale.y, dequeue.transform.localScale.z); }
		else if (WidthSystem == WidthType.None)
        { 
            dequeue.transform.localScale = new Vector3(1, 1, dequeue.transform.localScale.z);
        }

        if (MakeGenerationToThisGameObject)
        {
            dequeue.GetComponent<RampMoveLeft>().IsLeftMove = false;
            // Activated only while its collider bounds are read, then hidden until its turn.
            dequeue.SetActive(true);
            // Example: XForwardValue 20, new width 4, previous half width 1.5 and gap 3 give 20 +
            // 2 + 1.5 + 3 = 26.5.
            dequeue.transform.localPosition = new Vector3(XForwardValue + dequeue.collider2D.bounds.size.x / 2 + LastPlatformWidth + GapTwoPlatForms, dequeue.transform.localPosition.y,0);
            LastPlatformWidth = dequeue.collider2D.bounds.size.x / 2;
            dequeue.SetActive(false);
            // xVals keeps the target, and XForwardValue advances so the next recycle starts from
            // this platform.
            dequeue.GetComponent<RampMoveLeft>().xVals = dequeue.transform.localPosition.x;
            this.XForwardValue = dequeue.transform.localPosition.x;
            // Parked 10 units right of the recorded target in xVals.
            dequeue.transform.localPosition = new Vector3(dequeue.transform.localPosition.x + 10, dequeue.transform.localPosition.y, 0);
        }
        // Back to the rear of the queue in either mode.
        items.Enqueue(dequeue);

		// After the re-enqueue, index 1 is the second-oldest platform; it becomes singleRamp and
		// is shown.
		singleRamp = items.ToArray()[1];
        singleRamp.SetActive(true);
        // An xVals of 0 means no target was recorded, as for the first platform placed at startup,
        // so it is not told to move.
        if (singleRamp.GetComponent<RampMoveLeft>().xVals != 0)
        {
            singleRamp.GetComponent<RampMoveLeft>().IsLeftMove = true;
        }
        // Pickups appear only across gaps of 4 or more, and then about half the time:
        // Random.Range(1, 20) returns 1 to 19, nine of them even.
        if(GapTwoPlatForms >= 4)
        {
            if (Random.Range(1, 20) % 2 == 0)
            {
                // The left edge of the upcoming platform.
                float Xpos = 0;
                if (singleRamp.transform.parent != null)
                {
                    Xpos = instance.transform.TransformPoint(singleRamp.transform.localPosition).x;
                }
                else
                {
                    Xpos = singleRamp.transform.position.x;
                }
                Xpos -= singleRamp.GetComponent<SpriteRenderer>().collider2D.bounds.size.x / 2;
                if (gmePoints != null)
                {
                    gmePoints.SetActive(false);
                }
                // Pickups rotate: dequeued, placed, then put back at the rear.
                gmePoints = queueOfPoints.Dequeue();
                // x lies before the platform's left edge by a random amount up to half the gap,
                // plus a further 10; y is 0.5 above the player when Random.Range(1, 9) gives 3 or
                // 6, otherwise 1.25 below.
                gmePoints.transform.position = new Vector3(Xpos - Random.Range(1, GapTwoPlatForms) / 2 - 10, Player.instance.transform.position.y - (Random.Range(1, 9) % 3 == 0 ? -0.5f : 1.25f), 0);
                gmePoints.SetActive(true);
                gmePoints.transform.GetComponent<Animator>().SetTrigger("Boom");
                queueOfPoints.Enqueue(gmePoints);

                // The tutorial ends when the first pickup appears: the preference is saved and the
                // flag cleared, so this runs once.
                if (Player.instance.IsTutrial)
                {
                    {
                        Player.instance.tutorialObject.GetComponent<Animator>().SetTrigger("Vanish");
                        Player.instance.tutorialObject.GetComponent<Animator>().SetTrigger("Points");
                        PlayerPrefs.SetInt("Tutorial", 1);
                        Player.instance.IsTutrial = false;
                        Player.instance.IsCollectTut = true;
                    }
                }

            }
        }



	}
    /// <summary>
    /// Moves a platform left by MinusPoint in world or local space, as Local says, and shifts its
    /// recorded target too when one exists, turning its movement back on. XForwardValue is
    /// overwritten per item, so after Update's loop over the queue it holds the rear platform's
    /// target.
    /// </summary>
    void BackToRePositionItem(GameObject item, bool Local)
    {
        if (!Local)
        {
            item.transform.position = new Vector3(item.transform.position.x - MinusPoint, item.transform.position.y, 0);
            this.XForwardValue = item.transform.position.x; 
            if (item.GetComponent<RampMoveLeft>().xVals != 0)
            {
                item.GetComponent<RampMoveLeft>().xVals -= MinusPoint;
                item.GetComponent<RampMoveLeft>().IsLeftMove = true;
                this.XForwardValue = item.GetComponent<RampMoveLeft>().xVals;
            }
        }
        else
        {
            item.transform.localPosition = new Vector3(item.transform.localPosition.x - MinusPoint, item.transform.localPosition.y, 0);
            this.XForwardValue = item.transform.localPosition.x;
            if (item.GetComponent<RampMoveLeft>().xVals != 0)
            {
                item.GetComponent<RampMoveLeft>().xVals -= MinusPoint;
                item.GetComponent<RampMoveLeft>().IsLeftMove = true;
                this.XForwardValue = item.GetComponent<RampMoveLeft>().xVals;
            }
        }
    }
	/// <summary>
	/// Each frame it tests one queued platform: if off camera, that platform is hidden and the
	/// queue recycled; while it is visible, a shift may run. The background check runs in both
	/// cases.
	/// </summary>
	void Update () {
        if (ObjectNumberForCamera < WorkingPlatForms.ToArray().Length)
        {
            if (!SeenOnCamera(WorkingPlatForms.ToArray()[ObjectNumberForCamera]))
            {
                // This hides the platform at ObjectNumberForCamera, while ReGenerateItemRamp
                // recycles the front of the queue; these are the same platform only when the index
                // is 0.
                WorkingPlatForms.ToArray()[ObjectNumberForCamera].SetActive(false);
                ReGenerateItemRamp(WorkingPlatForms);
            }
            else
            {
                // A shift runs once the rear target passes ReGenerateXPoint and neither player,
                // camera nor stick is in motion.
                if (!PlatFormMoveLeft && ReGenerateXPoint <= XForwardValue && PlayerForwardMoveOnly.instance.PlayerMove == false && PlayerForwardMoveOnly.instance.MoveCamera == false && StickSystem.instance.Made == false)
                {
                    RePositioningWorking = true;
                    // Example: with the camera at x 95, the camera goes to 0 and every object
                    // below moves left by 95.
                    MinusPoint = Camera.main.camera.transform.position.x;
                    this.CameraReset();
                    Debug.LogWarning("Resetting");
                    Debug.LogWarning("Move Platform: " + PlatFormMoveLeft);
                    if (!PlatFormMoveLeft)
                    {
                        foreach (GameObject item in WorkingPlatForms.ToArray())
                        {
                            // Movement stops before the shift; BackToRePositionItem restarts it
                            // for platforms that have a target.
                            item.GetComponent<RampMoveLeft>().IsLeftMove = false;
                            BackToRePositionItem(item, this.MakeGenerationToThisGameObject);
                        }
                    }
                    else
                    {
                        Debug.LogError("Error Moving");
                    }
					if(StickSystem.instance != null)
					{
	                    foreach (GameObject stickGameObj in StickSystem.instance.gameObjQueue.ToArray())
	                    {
	                        this.OthersRePosition(stickGameObj);
	                    }
					}
                    this.OthersRePosition(Player.instance.gameObject);
					foreach (GameObject points in this.queueOfPoints.ToArray())
					{
						this.OthersRePosition(points);
					}
                    // The background threshold moves with the world, so it keeps its place
                    // relative to the platforms.
                    MoveBackGroundX                    -= MinusPoint;
                    RePositioningWorking                 = false;
                }
            }

            if (MoveBackGroundX <= Player.instance.transform.position.x && backMode == BackGroundMode.VillageMode && PlayerForwardMoveOnly.instance.PlayerMove && Player.instance.gameState == Player.GameState.Playing)
            {
                GameObject bgMove = null;
                // Finds the camera child named after the mode, VillageMode here, and its AllBGs
                // child.
                bgMove = Camera.main.transform.FindChild(backMode.ToString()).FindChild("AllBGs").gameObject;

                if (bgMove != null)
                {
                    if ((backMode == BackGroundMode.VillageMode && !bgMove.GetComponent<ScrollingBackGround>().MoveBackGround))
                    {
                        bgMove.GetComponent<ScrollingBackGround>().MoveBackGround = true;
                        // Adding the player's x pushes the threshold ahead, and the MoveBackGround
                        // flag stops this from firing again while scrolling.
                        MoveBackGroundX += Player.instance.transform.position.x;
                    }
                }

            }
        }


	}
    /// <summary>
    /// Lays out every platform once, in the order generateMode picks, fills the pickup pool and
    /// enqueues platforms in placement order. Only the first platform, plus the second on a
    /// restart, stays active; ReGenerateItemRamp shows the rest later.
    /// </summary>
    void InitialMainGeneration(GameObject[] platFormsToGenerate)
	{
		int ObjectNumber = 0;
		float XForward   = 0;
		// For Sequence Generation
		if (generateMode == GenerateMode.DesendingSequence)
        {
            // Descending starts from the last element and ascending from 0; random shuffles the
            // array in place and then walks it by i.
            ObjectNumber = platFormsToGenerate.Length - 1;
        }
		else if(generateMode == GenerateMode.Randomly)
        {
            Shuffle<GameObject>(platFormsToGenerate, ChangeIndex);
        }

        if (pointsObject != null)
        {
            // Pickup prefabs are shuffled too, so their rotation differs per run; each is
            // instantiated once, inactive at x = -30.
            Shuffle<GameObject>(pointsObject, false);
            for (int i = 0; i < pointsObject.Length; i++)
            {
                GameObject newPointsObj = (GameObject)GameObject.Instantiate(pointsObject[i], new Vector2(-30, 0), Quaternion.identity);
                newPointsObj.SetActive(false);
                queueOfPoints.Enqueue(newPointsObj);
            }
            
        }
        
		for (int i = 0; i < platFormsToGenerate.Length; i++)
		{
			if(RandomGap)
            { GapTwoPlatForms = Random.Range(RandomMin,RandomMax); }

			GameObject newObj = null;
			// For Sequence Generation
            if (generateMode == GenerateMode.Randomly)
            { ObjectNumber = i; }

            if (generateSystem == GenerateSystem.UsePrefab)
            {
                newObj = (GameObject)GameObject.Instantiate(platFormsToGenerate[ObjectNumber], platFormsToGenerate[ObjectNumber].transform.position, Quaternion.identity);
            }
            else if (generateSystem == GenerateSystem.CustomSprite)
            {
                // Sprite objects already exist in the scene, so they are used as they are.
                newObj = platFormsToGenerate[ObjectNumber];
            }
			if(mask.value != 0)
			{
				// The platforms take the lowest layer set in the mask.
				int maskLayer = 0;
				// Example: mask value 8, with only bit 3 set, gives layer 3.
				while(((mask.value >> maskLayer) & 1) == 0) { maskLayer++; }
				newObj.layer = maskLayer;
			}
			if(MakeGenerationToThisGameObject)
			{
				newObj.transform.parent               = base.gameObject.transform;
				// The first platform sits at StartX plus XForwardValue; each later one at the
				// previous x plus the previous half width, its own half width and the gap.
				// Example: width 4 at x 0, then width 6 with gap 1, gives 0 + 2 + 3 + 1 = 6.
				newObj.transform.localPosition = new Vector3((i == 0 ? PlatFormGenerationStartX : 0) + XForwardValue + XForward + (i == 0 ? 0 : newObj.collider2D.bounds.size.x / 2) + (i == 0 ? 0 :this.GapTwoPlatForms),(generateSystem == GenerateSystem.UsePrefab ? newObj.transform.position.y : PlatFormGenerationStartY),0);
				XForward = newObj.collider2D.bounds.size.x / 2;

                if (i == 1)
                {
                    this.secondRamp = newObj;
                    // Continuing the example, HeroOffSet 2 moves the second platform to 4, which
                    // XForwardValue then records.
                    newObj.transform.localPosition = new Vector3(newObj.transform.localPosition.x - HeroOffSet, newObj.transform.localPosition.y, newObj.transform.localPosition.z);
                    if (PlayerPrefs.GetInt("RestartLevel", 0) == 1)
                    {
                        newObj.SetActive(true);
                    }
                    else
                    {
                        newObj.SetActive(false);
                    }
                }

				this.XForwardValue = newObj.transform.localPosition.x;
			}
	
            newObj.tag = "Ramp";
            // XForward stays 0 when platforms are not parented here, so LastPlatformWidth does
            // too.
            this.LastPlatformWidth = XForward;

			// Random widths are not applied at startup, only when recycling.
			if(WidthSystem == WidthType.Random)
			{	
			}
			else if(WidthSystem == WidthType.None)
            {
                newObj.transform.localScale = new Vector3(1, 1, newObj.transform.localScale.z);
            }

            if (backMode == BackGroundMode.CityMode && yourCrane != null)
            {
                GameObject crane = new GameObject("Crane");
                crane.transform.parent = newObj.transform;
                crane.transform.localPosition = new Vector3(-0.04f, 6.65f, 0);
                crane.AddComponent<SpriteRenderer>().sprite = yourCrane;
                crane.GetComponent<SpriteRenderer>().sortingLayerName = newObj.GetComponent<SpriteRenderer>().sortingLayerName;
                crane.GetComponent<SpriteRenderer>().sortingOrder = yourCraneSortingOrder;
            }
			// Every platform but the first records its target and is parked 10 units right of it
			// with IsLeftMove set; the first keeps its place and records no target.
			if(i != 0)
            {
                newObj.GetComponent<RampMoveLeft>().IsLeftMove = true;
                newObj.GetComponent<RampMoveLeft>().xVals      = newObj.transform.localPosition.x;
                WorkingPlatForms.Enqueue(newObj);
                newObj.transform.localPosition = new Vector3(newObj.transform.localPosition.x + 10, newObj.transform.localPosition.y, 0); 
            }
            else
            { WorkingPlatForms.Enqueue(newObj); }
			if(generateMode == GenerateMode.AscendingSequence)
            { ObjectNumber += 1; }
            else if (generateMode == GenerateMode.DesendingSequence)
            { ObjectNumber -= 1; }

            if (i == 1)
			{
                singleRamp = newObj;
			}
            if (i > 1)
            {
                newObj.SetActive(false);
            }
		}
	}
    private void UserPrefabWork()
    {
        InitialMainGeneration(PlatFormPrefabs);
    }

    /// <summary>
    /// Builds one GameObject per sprite, named 1, 2, 3 and so on, with its sprite, sorting
    /// settings, a RampMoveLeft and the chosen collider with the slippery material, then passes the
    /// array to InitialMainGeneration.
    /// </summary>
    private void CustomSpriteWork()
    {
        TempPlatForms = new GameObject[PlatFormsSprite.Length];
        int platFormSpriteIndex = 0;
        int indexGameObjName = 0;
        foreach (Sprite item in PlatFormsSprite)
        {
            indexGameObjName ++;
            GameObject temp = new GameObject(indexGameObjName + string.Empty);
            temp.tag = "Ramp";
            temp.transform.position = Vector3.zero;
            temp.AddComponent<SpriteRenderer>();
            temp.GetComponent<SpriteRenderer>().sprite            = item;
            temp.GetComponent<SpriteRenderer>().sortingLayerName  = PlatFormsSortingLayerName;
            temp.GetComponent<SpriteRenderer>().sortingOrder      = PlatFormsSortingOrder;
            temp.AddComponent<RampMoveLeft>();
            if (ColliderSystem == CollisionType.BoxColliderType)
            {
                temp.AddComponent<BoxCollider2D>();
                temp.collider2D.sharedMaterial                    = slippery;
                temp.GetComponent<BoxCollider2D>().enabled        = false;
                temp.GetComponent<BoxCollider2D>().enabled        = true;
                temp.GetComponent<BoxCollider2D>().size            = new Vector2(temp.GetComponent<BoxCollider2D>().size.x, temp.GetComponent<BoxCollider2D>().size.y);
                temp.GetComponent<BoxCollider2D>().center          = new Vector2(temp.GetComponent<BoxCollider2D>().center.x, temp.GetComponent<BoxCollider2D>().center.y);
            }
            else
            {
                temp.AddComponent<PolygonCollider2D>();
                temp.collider2D.sharedMaterial                       = slippery;
                temp.GetComponent<PolygonCollider2D>().enabled       = false;
                temp.GetComponent<PolygonCollider2D>().enabled       = true;
            }
            // Only BegEnd adds a marker here: a 0.3 by 0.5 trigger box at the platform's right
            // end, above its top edge.
            if (this.stopSystem == StopSystem.BegEnd)
            {
                GameObject child = new GameObject("End");
                child.transform.parent                            = temp.transform;
                child.transform.localPosition                     = Vector3.zero;
                child.AddComponent<BoxCollider2D>();
                child.GetComponent<BoxCollider2D>().size          = new Vector2(0.3f, 0.5f);
                child.GetComponent<BoxCollider2D>().center        = new Vector2(0.15f, 0);
                child.GetComponent<BoxCollider2D>().isTrigger     = true;
                child.transform.localPosition = new Vector3(temp.collider2D.bounds.size.x / 2 - child.collider2D.bounds.size.x / 2,temp.collider2D.bounds.size.y / 2 + child.collider2D.bounds.size.y/1.5f,0);
            }

            TempPlatForms[platFormSpriteIndex] = temp;
            // This leaves singleRamp on the last sprite object until InitialMainGeneration sets it
            // to the second platform placed.
            singleRamp = temp;
            platFormSpriteIndex+=1;
        }

        InitialMainGeneration(TempPlatForms);
    }

	/// <summary>
	/// Maps the background mode to the Resources folder its sprites load from, such as
	/// Village/Village Work.
	/// </summary>
	public void LoadSpriteOfModeRamp()
    {
        if (backMode == BackGroundMode.NightMode)
        {
            SaveInArray("Night", "Night Work");
        }
        else if (backMode == BackGroundMode.CityMode)
        {
            SaveInArray("City", "City Work");
        }
        else if (backMode == BackGroundMode.VillageMode)
        {
            SaveInArray("Village", "Village Work");
        }
    }

    private void SaveInArray(string mode, string modeName)
    {
        // The array holds every numbered sprite twice.
        PlatFormsSprite = new Sprite[TotalOriginalSprites * 2];
       
        Sprite[] allSpritesOfMode = Resources.LoadAll<Sprite>(mode + "/" + modeName);

        int spriteIndex = 0;

        // spriteIndex cycles from 0 to TotalOriginalSprites - 1, so with 5 the ten slots get
        // sprites named 1 to 5, then 1 to 5 again; a name not found leaves its slot null.
        for (int i = 0; i < PlatFormsSprite.Length; i++)
        {

            if (spriteIndex >= TotalOriginalSprites)
            {
                spriteIndex -= TotalOriginalSprites;
            }

            Sprite modeSprite = System.Array.Find<Sprite>(allSpritesOfMode, item => item.name == (spriteIndex + 1) + string.Empty);
            if (modeSprite && i < PlatFormsSprite.Length)
            {
                PlatFormsSprite[i] = modeSprite;
            }
            spriteIndex += 1;
        }
    }
}
