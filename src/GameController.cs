/*
 * Runs one session of a swipe-driven game: it tracks the menu-to-play switch, pause, death,
 * continue and results, and turns mouse or touch drags into swipes that move the octopus.
 * LateUpdate polls input each frame. A press starts a swipe, dragging updates its end point, and
 * release either applies force or falls back to idle. Most entry points first check the shared
 * Paused, GameOvered and ModalOpen flags. Terrain pieces are stacked upward from
 * LastTerrainTransform, and after a death they are reset around the camera before the octopus
 * respawns.
 */
using System.Collections;
using Ez.Msg;
using UnityEngine;

public class GameController : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject in Awake.
    /// </summary>
    public static GameController Instance;

    public OctopusController OctopusController;
    
    /// <summary>
    /// When true, CreateNewTerrain adds nothing.
    /// </summary>
    public bool PreventSpawn;

    public CameraSpeedController CameraRef;

    public int CollectedCoins;

    public bool Started;

    public bool Paused;

    public bool GameOvered;

    /// <summary>
    /// Stays true until StartGame's first call, so the menu-to-game setup runs once, and early
    /// presses must land on the octopus.
    /// </summary>
    public bool FirstStart;

    public GameObject MenuCanvas;

    public GameObject GameCanvas;

    public LayerMask OctopusLayer;
    
    /// <summary>
    /// Swipe in world units, end minus start, reversed when InvertedDirection is set; the Vector2
    /// result widens to a Vector3 with z = 0.
    /// </summary>
    public Vector3 SwipeDirection => !InvertedDirection ? EndSwipe - StartSwipe : StartSwipe - EndSwipe;

    public Vector2 StartSwipe;

    public Vector2 EndSwipe;

    public bool Swiping;

    /// <summary>
    /// The touch finger that owns the current swipe, or -1 when none is tracked or the mouse is in
    /// use.
    /// </summary>
    public int FingerId;

    private Camera _mainCamera;
    public Camera MainCamera {
        get {
            // Looks up Camera.main on first access only and reuses the cached result afterward.
            return _mainCamera ?? (_mainCamera = Camera.main);
        }
    }

    public Transform TerrainParent;

    /// <summary>
    /// Anchor for stacking: each new terrain is placed 20 units above it.
    /// </summary>
    public Transform LastTerrainTransform;

    /// <summary>
    /// Holds the velocity saved when pausing so that unpausing can restore it.
    /// </summary>
    public Vector2 PlayerVelocity;

    public GameObject PauseCanvas;

    public ContinueController ContinueController;

    public ResultController ResultController;

    public DailyRewardController DailyReward;

    public GameObject MenuItemsOnGameCanvas;
    
    public AudioClip MenuSound;
    
    public AudioClip GameplaySound;

    public ParticleSystem AguaComeco;

    /// <summary>
    /// While true, swipes cannot start, update or end.
    /// </summary>
    public bool ModalOpen;

    public GameObject SpawnParticle;

    public bool FirstPlaythrough;

    public bool InvertedDirection;

    private void Awake() {
        if (Instance == null) {
            Instance = this;
            
            // The frame cap of 60 only holds with vSync turned off, which the next line does.
            Application.targetFrameRate = 60;
            QualitySettings.vSyncCount = 0;
            
            MenuCanvas.Send<IUIController>(a => a.Show());
            GameCanvas.Send<IUIController>(a => a.Hide(false));

            FirstStart = true;

            // The key's presence alone marks a returning player, so FirstPlaythrough is true only
            // on the run that creates it.
            if (!PlayerPrefs.HasKey("first_time")) {
                FirstPlaythrough = true;

                PlayerPrefs.SetInt("first_time", 1);
                PlayerPrefs.Save();
            }
        } else {
            Destroy(gameObject);
        }
    }

    private void Start() {
        OctopusController.UpdateSkin();
        SoundController.ChangeBmg("menu", MenuSound);
        AdsController.Instance.ShowBanner();
        DailyReward.FirstShow();
    }

    /// <summary>
    /// Sets Started on every call, but the setup block below runs only on the first call because it
    /// clears FirstStart.
    /// </summary>
    public void StartGame() {
        Started = true;
        MenuItemsOnGameCanvas.SetActive(false);
        AdsController.Instance.LoadNewVideoAd();
        if (FirstStart) {

            MissionsController.StartGame();
            
            FirstStart = false;
            
            MenuCanvas.Send<IUIController>(a => a.Hide());
            GameCanvas.Send<IUIController>(a => a.Show());

            CreateNewTerrain();
            
            SoundController.ChangeBmg("game", GameplaySound);
            AguaComeco.Play();
            OctopusController.UpdateTriggerSize();
            // Keeps the particle alive for 10 seconds so Play can finish before the object is
            // removed.
            Destroy(AguaComeco, 10f);
            
        }
    }

    private void LateUpdate() {
        ManageInput();
    }

    private void ManageInput() {
        if (Paused || GameOvered) return;
        // The mouse path runs only when no touch is present, and it frees any tracked finger
        // first.
        if (Input.touchCount == 0) {
            FingerId = -1;
            var mouse = MainCamera.ScreenToWorldPoint(Input.mousePosition);
            var mousePos = new Vector2(mouse.x, mouse.y);
            if (!Swiping) {
                if (Input.GetMouseButtonDown(0)) {
                    // Before the first start, a press must hit a collider on OctopusLayer;
                    // otherwise it is ignored.
                    if (FirstStart && Physics2D.Raycast(mousePos, MainCamera.transform.forward, float.PositiveInfinity, OctopusLayer).collider == null) {
                        return;
                    }

                    // Presses in the top fifth of the screen never start a swipe; with a
                    // 1920-pixel-high screen, any y above 1536 is skipped.
                    if (Input.mousePosition.y > Screen.height * 0.8f) return;
                    ShouldStartSwipe(mousePos) ;
                }

                return;
            }
            
            if (Input.GetMouseButtonUp(0)) {
                ShouldEndSwipe();
                return;
            }
            if (Input.GetMouseButton(0)) {
                UpdateSwipeEnd(mousePos);
                return;
            }
            return;
        }
        for (int i = 0; i < Input.touchCount; i++) {
            var touch = Input.GetTouch(i);
            var touchpos = MainCamera.ScreenToWorldPoint(touch.position);
            var pos = new Vector2(touchpos.x, touchpos.y);
            // While no finger is tracked, the first touch in its Began phase that passes the same
            // octopus and top-of-screen checks claims the swipe.
            if (FingerId == -1) {
                if (FirstStart && Physics2D.Raycast(pos, MainCamera.transform.forward, float.PositiveInfinity, OctopusLayer).collider == null) {
                    continue;
                }

                if (touch.position.y > Screen.height * 0.8f) continue;
                if (touch.phase == TouchPhase.Began) {
                    ShouldStartSwipe(pos, touch.fingerId) ;
                }
            }
            // Other fingers are skipped: only the tracked finger reaches the end and update logic
            // below.
            if (touch.fingerId != FingerId) continue;

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                ShouldEndSwipe();
                // The finger is released, so a new touch can claim the next swipe while another
                // finger stays down. Returns after the first ending touch so the swipe is not
                // ended twice in one frame.
                FingerId = -1;
                return;
            }
            UpdateSwipeEnd(pos);
        }
    }
    
    /// <summary>
    /// Stops the octopus and plays the wind-up animation, then sets both swipe ends to the press
    /// point so a release without movement has zero length.
    /// </summary>
    private void ShouldStartSwipe(Vector2 swipeStart, int fingerId = -1) {
        if (Paused || GameOvered || ModalOpen) {
            Swiping = false;
            return;
        }
        OctopusController.Moving = false;
        OctopusController.Rigidbody2D.velocity = Vector2.zero;
        OctopusController.SkeletonAnimator.state.SetAnimation(0, "impulso", false);
        FingerId = fingerId;
        StartSwipe = swipeStart;
        EndSwipe = swipeStart;
        Swiping = true;
    }

    private void UpdateSwipeEnd(Vector2 swipeEnd) {
        if (Paused || GameOvered || ModalOpen) return;
        EndSwipe = swipeEnd;
    }

    private void ShouldEndSwipe() {
        if (Paused || GameOvered || ModalOpen) return;
        // Once play has started, a release with no stamina cancels the move and plays the stamina
        // feedback.
        if (Started && !StaminaController.Instance.CanSwin) {
            OctopusController.NoStamina();
            StaminaController.Instance.NoStamina();
            OctopusController.SkeletonAnimator.state.SetAnimation(0, "idle", true);
            Swiping = false;
            return;
        }
        // Drags of 1 world unit or less count as taps. From (0,0) to (0.6,0.8) the length is
        // exactly 1, so the octopus only returns to idle.
        if (SwipeDirection.magnitude <= 1f) {
            OctopusController.SkeletonAnimator.state.SetAnimation(0, "idle", true);
            Swiping = false;
            return;
        }
        OctopusController.ApplyForce();
        Swiping = false;
    }

    public void CreateNewTerrain() {
        if (PreventSpawn) return;
        // With no anchor yet, the first piece lands at y = 20; each later one goes 20 above the
        // previous piece.
        var terrainObj = Instantiate(TerrainManager.Instace.GetTerrain(-1), TerrainParent);
        var lastPos = LastTerrainTransform != null ? LastTerrainTransform.position : Vector3.zero;
        lastPos.y += 20f;
        terrainObj.transform.position = lastPos;
        LastTerrainTransform = terrainObj.transform;
    }

    public void Pause() {
        // Toggles, so the same call both pauses and resumes. The body is made kinematic with zero
        // velocity, and the saved velocity is put back on resume.
        Paused = !Paused;
        if (Paused) {
            PlayerVelocity = OctopusController.Rigidbody2D.velocity;
            OctopusController.Rigidbody2D.velocity = Vector2.zero;
            OctopusController.Rigidbody2D.isKinematic = true;
            OctopusController.SkeletonAnimator.state.TimeScale = 0;
            PauseCanvas.SetActive(true);
            PauseCanvas.Send<IUIController>(a => a.Show());
        } else {
            OctopusController.Rigidbody2D.isKinematic = false;
            OctopusController.Rigidbody2D.velocity = PlayerVelocity;
            OctopusController.SkeletonAnimator.state.TimeScale = 1f;
            PauseCanvas.Send<IUIController>(a => a.Hide(false));
            PauseCanvas.SetActive(false);
        }
    }

    public void GameOver() {
        // Toggles. The first call handles the death, either showing the continue offer or going
        // straight to results; a second call, after a continue, respawns the octopus.
        GameOvered = !GameOvered;
        if (GameOvered) {
            if (!ContinueController.CanContinue) {
                CheckShowResult();
                return;
            }

            // Freezes the octopus while the continue offer is shown and drops any stored velocity,
            // so nothing carries over to the respawn.
            Paused = true;
            PlayerVelocity = Vector2.zero;
            OctopusController.Rigidbody2D.velocity = Vector2.zero;
            OctopusController.Rigidbody2D.isKinematic = true;
            OctopusController.SkeletonAnimator.state.TimeScale = 0;
            ContinueController.Show();
        }
        else {
            StartCoroutine(SpawnOctopus());
        }
    }

    public IEnumerator SpawnOctopus() {
        Vector3 camPos = MainCamera.transform.position;
        var pos = new Vector3(camPos.x, MainCamera.transform.position.y + 1, 0);
        var spawnParticle = Instantiate(SpawnParticle, pos, Quaternion.identity);
        Destroy(spawnParticle, 4f);

        ClearDeathTerrain();
        // Zeroing the swipe makes ShouldEndSwipe take the tap branch, which applies no force. It
        // returns early while Paused, as it is here, so a drag held at death is cleared below;
        // Undie sets the idle animation.
        StartSwipe = Vector2.zero;
        EndSwipe = Vector2.zero;
        ShouldEndSwipe();
        Swiping = false;
        // Refills stamina to maximum before the respawn delay.
        StaminaController.Instance.CurrentStamina = StaminaController.Instance.MaxStamina;
        StaminaController.Instance.UpdateBars();
        // WaitForSeconds runs on scaled time, so the 2-second delay lengthens if Time.timeScale is
        // lowered.
        yield return new WaitForSeconds(2f);
        OctopusController.transform.position = new Vector3(MainCamera.transform.position.x, MainCamera.transform.position.y + 1, 0);
        PlayerVelocity = Vector2.zero;
        OctopusController.SkeletonAnimator.state.TimeScale = 1f;
        OctopusController.Undie();

        // Clearing Started lets the next swipe skip the stamina check in ShouldEndSwipe until play
        // starts again.
        Started = false;
        Paused = false;
    }

    public void ShowRessurectAd() {
        AdsController.Instance.ShowRessurectAd();
    }

    public void ShowDoubleAd() {
        AdsController.Instance.ShowDoubleAd();
    }

    public void CheckShowResult() {
        ContinueController.Hide();
        // The score is the camera height cut down to an int; 57.9 counts as 57.
        var camY = (int)CameraRef.CamY;
        MissionsController.FinishedGame(camY, CollectedCoins);
        Paused = true;
        OctopusController.Rigidbody2D.velocity = Vector2.zero;
        OctopusController.Rigidbody2D.isKinematic = true;
        OctopusController.SkeletonAnimator.state.TimeScale = 0;
        // A newly finished mission is shown first, in place of the result screen.
        if (MissionsController.Instance.NewFinished) {
            MissionsController.Instance.Show(true);
        }
        else {
            ShowResult();
        }
    }

    public void ShowResult() {
        ContinueController.Hide();
        Paused = true;
        OctopusController.Rigidbody2D.velocity = Vector2.zero;
        OctopusController.Rigidbody2D.isKinematic = true;
        OctopusController.SkeletonAnimator.state.TimeScale = 0;
        var camY = (int)CameraRef.CamY;
        var highscore = 0;
        // A missing key counts as a highscore of 0. The stored value changes only when the new
        // score is strictly higher.
        if (PlayerPrefs.HasKey("highscore")) {
            highscore = PlayerPrefs.GetInt("highscore");
        }

        if (camY > highscore) {
            PlayerPrefs.SetInt("highscore", camY);
            PlayerPrefs.Save();
        }

        ResultController.Show();
    }

    public void SuccessDoubleCoins() {
        ResultController.SucessDoubleCoins();
    }

    public void FinishResult() {
        StartCoroutine(FinishResultRoutine());
    }

    public IEnumerator FinishResultRoutine() {
        ResultController.FinishResult();
        // The 2-second wait lets the coins sound play before the scene changes; with no coins the
        // change follows the cancel sound right away.
        if (CollectedCoins > 0) {
            SoundController.PlaySfx("coins");
            yield return new WaitForSeconds(2f);
        }
        else {
            SoundController.PlaySfx("cancel");
        }

        SceneTransitionController.Instance.TransitionTo("scene_game");
    }

    /// <summary>
    /// Leaves the terrain untouched when TerrainParent has no children. Otherwise it removes every
    /// piece and puts the default terrain at x = 0 at camera height, making it the anchor for the
    /// next CreateNewTerrain.
    /// </summary>
    private void ClearDeathTerrain() {
        GameObject ter = null;
        float lastDistance = Mathf.Infinity;
        for (int i = 0; i < TerrainParent.childCount; i++) {
            var tr = TerrainParent.GetChild(i);
            // Distance is measured on y only. Equal distances also pass the test, so the later
            // child in the list wins a tie.
            float distance = Mathf.Abs(MainCamera.transform.position.y - tr.position.y);
            if (distance > lastDistance) continue;
            ter = tr.gameObject;
            lastDistance = distance;
        }

        if (ter == null) return;
        for (int i = TerrainParent.childCount - 1; i >= 0; i--) {
            Destroy(TerrainParent.GetChild(i).gameObject);
        }
        var pos = new Vector3(0, MainCamera.transform.position.y, 0);
        var terrainObj = Instantiate(TerrainManager.Instace.DefaultTerrain, TerrainParent);
        LastTerrainTransform = terrainObj.transform;
        terrainObj.transform.position = pos;
    }

    public void ShowMissions() {
        MissionsController.Instance.Show(false);
    }
}
