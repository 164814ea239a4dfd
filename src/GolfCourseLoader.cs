/*
 * Builds the golf course scene at startup. It first initializes the golf engine for the hole's
 * course and creates the camera root. It then waits for the course assets and both music tracks,
 * and after that instantiates the recorder, playback, height grid, cup marker, HUD and effect
 * objects and hands each to the sibling GolfCourseController. The order matters because later
 * loaders read values that earlier ones stored on the controller, such as the camera root and the
 * HUD.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Solleren.Eagle.Network;

public class GolfCourseLoader : MonoBehaviour
{
    private CharacterHoleInfo characterHoleInfo;
    private GolfCourseController controller;

    private IEnumerator Start()
    {
        characterHoleInfo = Eagle.SharedObjectManager.Get<CharacterHoleInfo>();
        controller = GetComponent<GolfCourseController>();

        // The camera root must exist before the asset callback runs, because that callback assigns
        // its course path animation; the height grid also subscribes to its camera changes later.
        LoadGolfEngine();
        LoadCameraRoot();

        yield return StartCoroutine(LoadAssets());

        LoadShotRecorder();
        LoadShotRecordPlayer();
        LoadGolfCourseObjects();
        LoadGolfCourseHUD();
        LoadOneShotEffect();
        // The HUD is loaded just before this step because the skill effect reads
        // controller.GolfCourseHUD when it is created.
        LoadSkillEffect();
        LoadGolfCourseResultEffect();

        controller.GolfCourseHUD.HideGUI();

        // Enabling comes last, so the controller's per-frame callbacks only run once every
        // reference above is assigned.
        controller.enabled = true;
    }

    private IEnumerator LoadAssets() {
        // The course track is chosen by the hole's master course code, and both tracks start
        // loading while the course bundles load.
        var golfCourseBGM = Sounds.BGM.GolfCourse(characterHoleInfo.GetHoleData().master_course_code);
        golfCourseBGM.Load();
        var greenChanceBGM = Sounds.BGM.GreenChance;
        greenChanceBGM.Load();
        LoadGolfCourseAssets();
        Eagle.SceneSelector.ActivateProgressBar();
        // Polls once per frame until the asset callback has set controller.GolfCourse and both
        // tracks report loaded; only then are the tracks handed to the controller.
        while (controller.GolfCourse == null || !golfCourseBGM.IsLoaded || !greenChanceBGM.IsLoaded) {
            yield return null;
        }
        controller.GolfCourseBGM = golfCourseBGM;
        controller.GreenChanceBGM = greenChanceBGM;
    }

    private void LoadGolfCourseAssets()
    {
        string assetPath = characterHoleInfo.GetHoleData().scenePath;
        string texturesPath = AssetFileHelper.GetCourseTexturePath(assetPath);

        // The scene bundle and its texture bundle are requested together, and the callback
        // receives the loaded objects as a list.
        AssetLoader.LoadAsync(new List<string>()
        {
            assetPath,
            texturesPath,
        }, AssetKind.GolfCourses, (loadObjects) =>
        {
            foreach (var loadObject in loadObjects)
            {
                // An error on any loaded object throws, so the rest of the list is not processed.
                if (!string.IsNullOrEmpty(loadObject.ErrorMsg))
                {
                    throw new Exception("[ASSETS] Load GolfCourse failed. " + loadObject.AssetPath);
                }
                
                // Only the object whose path contains the scene path is unpacked; any other object
                // is just checked for errors.
                if (loadObject.AssetPath.Contains(assetPath))
                {
                    // A green variant is picked at random and padded to two digits, so green
                    // number 3 selects Greens/Green03.
                    GolfCourse.RandomizeGreenNumber ();
                    string greenPath = "Greens/Green" + GolfCourse.GreenNumber.ToString ("D2");
                    var greenObject = loadObject.GetAsset<GameObject>(greenPath);
                    var shotPathObject = loadObject.GetAsset<GameObject>("ShotPath");
                    var golfCourseObject = loadObject.GetAsset<GameObject>("GolfCourse");
                    var resultDirect = loadObject.GetAsset<GameObject>("ResultDirect");

                    controller.CameraRoot.CoursePathCameraAnimation = loadObject.GetAsset<AnimationClip>("CoursePathCamera");
                    controller.HoleMiniMapPrefab = loadObject.GetAsset<GameObject>("HoleMiniMap");

                    controller.GolfCourse = ((GameObject)Instantiate(golfCourseObject)).GetComponent<GolfCourse>();
                    controller.GolfCourse.Setup(greenObject, shotPathObject);
                    controller.GolfCourse.SetupResultDirect(resultDirect);

                    // Single play asks for the bundle's HoleRingRoot. Trial stages use the stage's
                    // ring name only when it is non-empty. Other modes pick no ring.
                    GameObject ringRootObj = null;
                    if (Eagle.GameMode.IsSinglePlay)
                    {
                        ringRootObj = loadObject.GetAsset<GameObject>("HoleRingRoot");
                    }
                    else if(Eagle.GameMode.IsTrialStage)
                    {
                        var holeRingName = characterHoleInfo.GetTrialStage().GetClearHoleRingName();
                        if (!string.IsNullOrEmpty(holeRingName))
                        {
                            ringRootObj = loadObject.GetAsset<GameObject>(holeRingName);
                        }
                    }

                    // Unity's object test is false for null, so when no ring asset was found
                    // controller.HoleRingRoot is left as it was.
                    if (ringRootObj)
                    {
                        controller.HoleRingRoot = ((GameObject)Instantiate(ringRootObj)).GetComponent <HoleRingRoot> ();
                    }
                }
            }
        });
    }

    private void LoadGolfCourseObjects()
    {
        LoadHeightGrid();
        LoadCupPositionMarker();
    }

    private void LoadGolfEngine()
    {
        GolfEngine.Initialize(characterHoleInfo.GetHoleData().master_course_code);
    }

    private void LoadCameraRoot()
    {
        controller.CameraRoot = ((GameObject)Instantiate(Resources.Load("GolfCourseObjects/CameraRoot"))).GetComponent<CameraSelector>();
    }

    private void LoadOneShotEffect()
    {
        controller.OneShotEffect = ((GameObject)Instantiate(Resources.Load("GolfCourseObjects/OneShotEffect"))).GetComponent<OneShotEffect>();
    }

    private void LoadSkillEffect()
    {
        controller.SkillEffect = ((GameObject)Instantiate(Resources.Load("GolfCourseObjects/SkillEffect"))).GetComponent<SkillEffect>();
        controller.SkillEffect.Hud = controller.GolfCourseHUD;
    }

    private void LoadGolfCourseResultEffect()
    {
        controller.ResultEffect = ((GameObject)Instantiate(Resources.Load("GolfCourseObjects/GolfCourseResultEffect"))).GetComponent<GolfCourseResultEffect>();
    }

    private void LoadShotRecorder()
    {
        controller.ShotRecorder = ((GameObject)Instantiate(Resources.Load("GolfCourseObjects/ShotRecorder"))).GetComponent<ShotRecorder>();
    }

    private void LoadShotRecordPlayer()
    {
        controller.ShotRecordPlayer = ((GameObject)Instantiate(Resources.Load("GolfCourseObjects/ShotRecordPlayer"))).GetComponent<ShotRecordPlayer>();
    }

    private void LoadHeightGrid()
    {
        GameObject heightGridObject = (GameObject)Instantiate(Resources.Load("GolfCourseObjects/HeightGridLine"));
        // The grid starts inactive and hooks camera changes, which needs CameraRoot to have been
        // created already.
        heightGridObject.SetActive(false);
        controller.HeightGrid = heightGridObject.GetComponent<HeightGridController>();
        controller.CameraRoot.onCameraChanged += controller.HeightGrid.OnCameraChanged;
    }

    private void LoadCupPositionMarker()
    {
        GameObject markerObject = (GameObject)Instantiate(Resources.Load("GolfCourseObjects/CupPositionMarker"));
        controller.CupPositionMarker = markerObject.GetComponent<CupPositionMarker>();
    }

    private void LoadGolfCourseHUD()
    {
        GameObject hudObject = (GameObject)Instantiate(Resources.Load("UIs/GolfCourseHUD/GolfCourseHUD"));
        controller.GolfCourseHUD = hudObject.GetComponent<GolfCourseHUD>();
    }

    /// <summary>
    /// Because of the Conditional attribute, calls to this method are compiled away unless
    /// EAGLE_DEBUG is defined.
    /// </summary>
    [System.Diagnostics.Conditional("EAGLE_DEBUG")]
    private void LoadGolfCourseDebugHUD()
    {
        GameObject debugHudObject = (GameObject)Instantiate(Resources.Load("UIs/GolfCourseDebugHUD/GolfCourseDebugHUD"));
        var golfCourseDebugHUD = debugHudObject.GetComponent<GolfCourseDebugHUD>();
        controller.CameraRoot.onCameraChanged += golfCourseDebugHUD.OnCameraChanged;
    }
}
