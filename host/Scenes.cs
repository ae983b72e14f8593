// What the scene files do: the objects of scenes 0 Loading, 1 Game and 2 Tutorials, with their components and
// inspector values, built in code. Canvas prefabs are in Canvases.cs.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The build type given to Register, which Loading reads when scene 0 is built. Register
        /// must therefore run before scene 0 loads.
        /// </summary>
        static eEXTERNAL_Build_Type sBuild;

        /// <summary>
        /// Registers scene builders only; EngineHost decides when to call them. Scenes 1 and 2
        /// share Game and differ only in the tutorials flag.
        /// </summary>
        public static void Register(eEXTERNAL_Build_Type build)
        {
            sBuild = build;
            EngineHost.RegisterScene(0, Loading);
            EngineHost.RegisterScene(1, () => Game(false));
            EngineHost.RegisterScene(2, () => Game(true));
        }

        // ---- helpers ----

        static GameObject Go(string name, Transform parent, params Type[] components)
        {
            // SetParent with false keeps the object's local values, so positions set afterwards
            // are relative to the parent.
            var g = new GameObject(name, components);
            if (parent != null) g.transform.SetParent(parent, false);
            return g;
        }

        /// <summary>
        /// With no parent, position is in world space; Box and other helpers use localPosition
        /// instead.
        /// </summary>
        static GameObject Go(string name, Vector3 position, params Type[] components)
        {
            GameObject g = Go(name, null, components);
            g.transform.position = position;
            return g;
        }

        /// <summary>
        /// Puts RectTransform first, so the new GameObject is created with a RectTransform instead
        /// of a plain Transform.
        /// </summary>
        static GameObject Ui(string name, Transform parent, params Type[] components)
        {
            var all = new Type[components.Length + 1];
            all[0] = typeof(RectTransform);
            components.CopyTo(all, 1);
            return Go(name, parent, all);
        }

        /// <summary>
        /// The default text is the empty string; callers that need visible text pass their own.
        /// </summary>
        static Text Txt(string name, Transform parent, string text = "")
        {
            Text t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// Calls make once per index, in the order 0 to n − 1. For n = 0 it returns an empty array.
        /// </summary>
        static T[] Many<T>(int n, Func<int, T> make)
        {
            var a = new T[n];
            for (int i = 0; i < n; i++) a[i] = make(i);
            return a;
        }

        /// <summary>
        /// The position is local to parent, or world space when parent is null. trigger decides
        /// whether the box blocks objects or only reports overlaps.
        /// </summary>
        static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, bool trigger, string tag = "Untagged")
        {
            GameObject g = Go(name, parent, typeof(BoxCollider));
            g.transform.localPosition = position;
            g.tag = tag;
            BoxCollider b = g.GetComponent<BoxCollider>();
            b.size = size;
            b.isTrigger = trigger;
            return g;
        }

        static T Add<T>(GameObject g, Action<T> set = null) where T : Component
        {
            T c = g.AddComponent<T>();
            if (set != null) set(c);
            return c;
        }

        // An inspector value of a private [SerializeField] field.
        static void Set(object o, string field, object value)
        {
            // GetField only finds fields declared on the object's own type, plus non-private
            // inherited ones. An unknown name gives null, and SetValue on null throws.
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
        }

        // ---- scene 0: start-up ----

        static void Loading()
        {
            // The build type stored by Register is copied to the handler as the object is created.
            Add<ExternalInterfaceHandler>(Go("ExternalInterfaceHandler", null), e => e.BuildType = sBuild);
            Go("GoogleAnalyticsHandler", null, typeof(GoogleAnalyticsHandler));
            Go("LoadingScene", null, typeof(LoadingScene));
            Go("UUnitTestRunner", null, typeof(PlayFab.UUnit.UnityIncrementalTestRunner));
        }

        // ---- scenes 1 and 2: the ground, the players, the GUI ----

        static void Game(bool tutorials)
        {
            // The tutorials flag chooses the scene state here. Tutorials also get an empty
            // HandMovementHandler object.
            Add<GameSceneManager>(Go("GameSceneManager", null),
                s => s._eCurrentScene = tutorials ? GameSceneManager.eCurrentScene.Tutorials : GameSceneManager.eCurrentScene.Game);
            Go("EventManager", null, typeof(EventManager));
            if (tutorials) Go("HandMovementHandler", null);

            // Cameras: the match camera (a Camera at child index 1, "Top Camera") and the bowler-view camera.
            GameObject cam = Go("Main Camera", new Vector3(0f, 3f, -16f), typeof(Camera));
            cam.tag = "MainCamera";
            // CameraPulse must be created before Top Camera; otherwise Top Camera would not be at
            // child index 1.
            Go("CameraPulse", cam.transform, typeof(Slugfest.CameraClickSlugFest));
            Go("Top Camera", cam.transform, typeof(Camera));
            Add<Slugfest.CameraParticlesParent>(cam, p =>
            {
                p._ParticleChild = new[] { new Slugfest.ParticleChildSlugFest { _ParticleObject = Go("CameraParticles", cam.transform).transform } };
                p._ValueSet = new Vector3[1];
            });
            GameObject rotate = Go("Bowler Camera", new Vector3(0f, 4f, 20f), typeof(Camera), typeof(RotateBehaviour));
            // Both cameras are tagged MainCamera, but the bowler view starts inactive.
            rotate.tag = "MainCamera";
            rotate.GetComponent<RotateBehaviour>().RotationAmount = new Vector3(0f, 5f, 0f);
            rotate.SetActive(false);

            // The ground: pitch along z, batsman's stumps at z = -10, bowler at +z; walls tagged Boundry around it.
            Box("Ground", null, new Vector3(0f, -5f, 10f), new Vector3(200f, 10f, 200f), false);
            // Ground is a 200 × 10 × 200 box whose top face is at y = 0. The four walls are 5
            // thick. For example, the far wall centred at z = 72.5 has its inner face at z = 70.
            // The side walls run from z = −45 to z = 75.
            foreach (var w in new[] { (new Vector3(0f, 50f, 72.5f), new Vector3(150f, 100f, 5f)), (new Vector3(72.5f, 50f, 15f), new Vector3(5f, 100f, 120f)),
                                      (new Vector3(-72.5f, 50f, 15f), new Vector3(5f, 100f, 120f)), (new Vector3(0f, 50f, -42.5f), new Vector3(150f, 100f, 5f)) })
            {
                Box("Boundary", null, w.Item1, w.Item2, false, "Boundry");
                // Each trigger copy sits 0.25 closer to the centre than its solid wall. For (72.5,
                // 50, 15) the offset is (1, 0, 0), which gives x = 72.25. For (0, 50, −42.5), x is
                // 0, so the z sign is used and the result is z = −42.25.
                Box("BoundaryCollider", null, w.Item1 - 0.25f * new Vector3(Math.Sign(w.Item1.x), 0f, w.Item1.x == 0f ? Math.Sign(w.Item1.z) : 0f), w.Item2, true);
            }

            // Scene dressing: crowd, clouds, scrolling boards, billboard, look-at.
            Add<CroudAnimation>(Go("Crowd", new Vector3(0f, 5f, 80f), typeof(Renderer)), c => { c._PlayerMaterials = c.gameObject; c._Idle = new Material(); c.Reverse = new Material(); });
            Add<CloudAnimationHomeRunDerby>(Go("Clouds", new Vector3(0f, 40f, 90f)), c =>
            { c._Cloud = new Texture(); c._CloudMove = new Texture(); c._CloudMove2 = new Texture(); c._CloudMaterials = new Material(); });
            Go("Pitch", new Vector3(0f, 0f, 0f), typeof(Renderer), typeof(TileAnimation));
            Add<TilingAnimation>(Go("Sky", new Vector3(0f, 60f, 100f), typeof(Renderer)), t => { t._OffsetAxis = _TileOffset.X_Dec; t._Speed = 0.1f; t._TilingOffset = 3f; });
            Go("AdBoards", new Vector3(0f, 1f, 68f), typeof(Renderer), typeof(ScrollBehaviour));
            Go("ScoreBoard", new Vector3(40f, 10f, 65f), typeof(BillBoard));
            Go("CrowdCutout", new Vector3(-40f, 3f, 65f), typeof(LookAtCameraBehaviour));

            // Stumps (with bells) at both ends; the batsman's fall when bowled.
            WicketsHandler wickets = Add<WicketsHandler>(Go("WicketsHandler", null), w => w._Glow = new Material());
            // The stumps stand from y = 0 to 0.72 with z from −10.3 to −9.7. The bells at 0.74
            // with height 0.04 cover 0.72 to 0.76, sitting on top of the stumps.
            GameObject stumps = Box("Wickets", null, new Vector3(0f, 0.36f, -10f), new Vector3(0.23f, 0.72f, 0.6f), false);
            GameObject bells = Box("bells", null, new Vector3(0f, 0.74f, -10f), new Vector3(0.23f, 0.04f, 0.1f), false);
            // Both bodies are kinematic without gravity, so they stay in place until a script
            // changes these settings.
            foreach (GameObject g in new[] { stumps, bells }) Add<Rigidbody>(g, r => { r.isKinematic = true; r.useGravity = false; });
            GameObject farStumps = Go("WicketsFar", new Vector3(0f, 0.36f, 10f));

            // The batsman: the hit zone, the bat swung through it and his body; the ball target marker.
            GameObject target = Go("BowlingTarget", new Vector3(0f, 0.01f, -4f), typeof(Renderer));
            // The rectangle starts at (−1.5, −8) and is 3 wide and 8 high, so it spans −1.5 to 1.5
            // and −8 to 0.
            Add<BowlingTarget>(target, t => t._Range = new Rect(-1.5f, -8f, 3f, 8f));
            GameObject batsman = Go("RightHandBatsMan", new Vector3(0f, 0f, -9f));
            var area = new HitArea { _HitPosition = new Vector3(0f, 1f, 2.5f), _HitDimension = new Vector3(2.5f, 2.5f, 5f) };
            Add<BatsManHitArea>(batsman, h =>
            {
                // The five "Hit Position" entries and the single "Hit Defence" entry are all given
                // the same area value.
                h._HitAreaForType = new[] { new HitAreaForType { _ShotType = "Hit Position", _HitAreaSet = Many(5, i => area) },
                                            new HitAreaForType { _ShotType = "Hit Defence", _HitAreaSet = new[] { area } } };
                h._CurrentHitArea = area;
            });
            GameObject model = Go("BatsmanModel", batsman.transform, typeof(Animator));
            PlayerAnimController anim = Add<PlayerAnimController>(batsman, a => { Set(a, "_PlayerAnimator", model.GetComponent<Animator>()); a._BallTarget = target; });
            // The bat trigger is placed at the hit area's local point, (0, 1, 2.5) from the
            // batsman at z = −9, so its centre is at z = −6.5. It is slightly larger than the 2.5
            // × 2.5 × 5 area.
            GameObject bat = Box("bat", batsman.transform, area._HitPosition, new Vector3(3f, 2.5f, 5.6f), true);
            GameObject body = Box("BodyBatsMan", batsman.transform, new Vector3(-0.8f, 0.9f, 0f), new Vector3(0.5f, 1.8f, 0.4f), false);
            // The body collider starts disabled, so nothing hits the body until a script enables
            // it.
            body.GetComponent<BoxCollider>().enabled = false;
            PlayerHandler player = Add<PlayerHandler>(batsman, p => { p._BatCollider = bat.GetComponent<BoxCollider>(); p._BatsManColliders = new Collider[] { body.GetComponent<BoxCollider>() }; });
            // Behind the stumps along the ball's path: the leave volume spans z −11.2 to −10.6,
            // then the missing volume spans −12.6 to −11.4.
            Box("LeaveAnimationCollider", null, new Vector3(0f, 1f, -10.9f), new Vector3(6f, 3f, 0.6f), true);
            Box("MissingCollider", null, new Vector3(0f, 2f, -12f), new Vector3(8f, 4f, 1.2f), true);
            Add<GlowEffect>(stumps, g => { g._WicketsHandler = wickets; g._PlayerAnimController = anim; g._tWicketNormal = new Texture(); g._TWicketsGlow = new Texture(); });
            Add<LookAtBehaviour>(Go("Umpire", new Vector3(1.5f, 0f, 12f)), l => l.Target = batsman.transform);

            // The ball (a prefab the bowler copies) and its indicator; the bowler with his bowlers and pitch points.
            GameObject indicator = Go("BallIndicator", Vector3.zero, typeof(Renderer));
            GameObject ball = EngineHost.Prefab(Go("BallPrefab", Vector3.zero, typeof(SphereCollider), typeof(Rigidbody), typeof(Renderer), typeof(TrailRenderer), typeof(TestingBallSpeed)));
            ball.GetComponent<SphereCollider>().radius = 0.11f;
            // The value is written to the prefab's material, so copies made from the prefab start
            // with it.
            ball.GetComponent<Renderer>().material.SetFloat("_RimWidth", 0.6f);   // the rim pulses between 0.3 and this
            // The trail starts off, both the TrailRenderer and the Trail child, until a script
            // turns them on.
            ball.GetComponent<TrailRenderer>().enabled = false;
            Go("Trail", ball.transform).SetActive(false);
            Add<BallHandler>(ball, b => b._BallIndicator = indicator.transform);
            Add<BallsRotationScript>(ball, r => { r._ReBalls = ball.GetComponent<Renderer>(); r._fSpeedOfRotaiton = 360f; });
            GameObject bowler = Go("Bowler", new Vector3(0f, 0f, 12f), typeof(Animator));
            GameObject release = Go("ReleasePoint", bowler.transform);
            // The bowler stands at z = 12 and is not rotated, so the ball is released at world (0,
            // 2.2, 11).
            release.transform.localPosition = new Vector3(0f, 2.2f, -1f);
            BowlerHandler bowling = Add<BowlerHandler>(bowler, b => { b._GoBallPrefab = ball; b._TReleasePoint = release.transform; b._BowlerAnimator = bowler.GetComponent<Animator>(); });
            Add<BowlerEditor>(bowler, e =>
            {
                // Four bowlers: two right-handed and two left-handed, mixing fast bowlers and
                // spinners.
                e._Bowlers = new[] { Bowler("Raj", eHandedPlayer.Right, eBowlerType.Fast), Bowler("Ali", eHandedPlayer.Right, eBowlerType.OffSpinner),
                                     Bowler("Tom", eHandedPlayer.Left, eBowlerType.Fast), Bowler("Sam", eHandedPlayer.Left, eBowlerType.LegSpinner) };
                // Pitch points per level: fuller (nearer the batsman) as the level rises; a few wide of the stumps.
                e._Mode = Many(3, m => new BowlerEditor.Mode
                {
                    _PaceBowler = new[] { Pitch(0f, -3f - 1.5f * m), Pitch(0.12f, -2.5f - 1.5f * m), Pitch(0.35f, -3.5f - 1.5f * m) },
                    _SpinBowler = Many(2, i => new BowlerEditor.SpinPitchPoint { _OffSpin = Pitch(0.25f - 0.2f * i, -4f - m), _LegSpin = Pitch(-0.25f + 0.2f * i, -4f - m) })
                });
            });

            // Fielders Feilder1..4 (placed by the fielding layouts), each with its dive and stop volumes (Feilder1
            // and Feilder2 also catch), and three more in the deep that block the ball.
            var horses = new HorseDetails[4];
            for (int i = 0; i < 4; i++)
            {
                // The four fielders stand at x = −15, −5, 5 and 15, all at z = 20.
                GameObject f = Go("Feilder" + (i + 1), new Vector3(10f * i - 15f, 0f, 20f), typeof(Animation));
                f.tag = "Fielder";
                horses[i] = new HorseDetails { _HorseAnimation = f.GetComponent<Animation>(), _HandReferencePoint = Go("Palm", f.transform).transform,
                    _LeftReference = Go("LeftReference", f.transform).transform, _RightReference = Go("RightReference", f.transform).transform };
                // The two side references are 2 units to either side of the fielder.
                horses[i]._HandReferencePoint.localPosition = new Vector3(0f, 0.1f, 0.5f);   // a ball held there touches the ground, so it ends
                horses[i]._LeftReference.localPosition = new Vector3(-2f, 0f, 0f);
                horses[i]._RightReference.localPosition = new Vector3(2f, 0f, 0f);
                var volumes = new System.Collections.Generic.List<Transform>();
                // Ground volumes up to 1 high; the catch volume above a rolling ball's reach (a ball entering it is out or dead).
                foreach (var v in new[] { (ColliderStateManager.eState.Left, new Vector3(-2.5f, 0.5f, 0f), new Vector3(2f, 1f, 3f)),
                                          (ColliderStateManager.eState.Right, new Vector3(2.5f, 0.5f, 0f), new Vector3(2f, 1f, 3f)),
                                          (ColliderStateManager.eState.Front, new Vector3(0f, 0.5f, 1.5f), new Vector3(3f, 1f, 3f)),
                                          (ColliderStateManager.eState.Top, new Vector3(0f, 2.15f, 0f), new Vector3(4f, 2.7f, 4f)) })
                {
                    if (v.Item1 == ColliderStateManager.eState.Top && i > 1) continue;   // only Feilder1 and Feilder2 catch
                    // The name comes from the state, for example LeftCollider or TopCollider. The
                    // Fielder tag matches the fielder object.
                    GameObject c = Box(v.Item1 + "Collider", f.transform, v.Item2, v.Item3, true, "Fielder");
                    c.AddComponent<ReferencePointScript>();
                    int index = i;
                    // Each volume records its state and the number of the fielder it belongs to.
                    Add<ColliderStateManager>(c, s => { s._eState = v.Item1; s._PlayerValue = index; });
                    volumes.Add(c.transform);
                }
                // Feilder1 and Feilder2 get four volumes and the others three. _Angle and
                // _Direction are sized to match each fielder's own count.
                Fielder fielder = Add<Fielder>(f, x => { x._Collider = volumes.ToArray(); x._Angle = new Vector3[volumes.Count]; x._Direction = new Vector3[volumes.Count]; x._Wicket = stumps.transform; });
                // The back-reference can only be set here, because the Fielder is created after
                // its volumes.
                foreach (Transform v in volumes) v.GetComponent<ColliderStateManager>()._Fielder = fielder;
            }
            // The three deep fielders are solid boxes, not triggers, so the ball physically hits
            // them.
            foreach (Vector3 p in new[] { new Vector3(0f, 1f, 55f), new Vector3(48f, 1f, 30f), new Vector3(-48f, 1f, 30f) })
            {
                GameObject deep = Box("DeepFielder", null, p, new Vector3(2f, 2f, 2f), false, "Fielder");
                deep.AddComponent<RemainFeilderStateHandler>();
                deep.AddComponent<FielderStatsManager>();
            }
            Add<FielderAnimationHandler>(Go("FielderAnimationHandler", null), h =>
            {
                h._HorseDetails = horses;
                // The handler's single-fielder fields start out pointing at Feilder1's parts.
                h._Feilder = horses[0]._HorseAnimation; h._Palm = horses[0]._HandReferencePoint;
                h._LeftReference = horses[0]._LeftReference; h._RightReference = horses[0]._RightReference;
                h._PlayerAnimController = anim;
            });
            // The two layouts mirror each other across x = 0, with a near pair and a deep pair.
            // Layout B's near pair stands farther forward.
            var layouts = new[] { Layout("FielderLayoutA", new Vector3(17f, 0f, -4f), new Vector3(-17f, 0f, -4f), new Vector3(20f, 0f, 19f), new Vector3(-20f, 0f, 19f)),
                                  Layout("FielderLayoutB", new Vector3(15f, 0f, 2f), new Vector3(-15f, 0f, 2f), new Vector3(28f, 0f, 28f), new Vector3(-28f, 0f, 28f)) };

            // Managers of the match, its data and its effects.
            Add<GameManager>(Go("GameManager", null), m => { m._Wicket = new[] { stumps.transform, farStumps.transform }; m._CameraMain = cam; m._CameraRotate = rotate; });
            Add<GameHandler>(Go("GameHandler", null), h =>
            {
                h._GoBowler = bowler; h._GoBatsman = batsman; h._GoBatsManCollider = body; h._GoBowlerTarget = target;
                // The player and bowler references are private, so they are set by reflection.
                Set(h, "_PlayerRef", player); Set(h, "_BowlerRef", bowling);
                h._MutiplerBallCount = 24;
            });
            Add<MissionHandler>(Go("MissionHandler", null), m => { m._Mission = Missions(); m._FillingBar = new Material(); });
            Add<AcheiementHandler>(Go("AcheiementHandler", null), a => a._AcheiementPack = Achievements());
            // _Sound holds the two music objects in order: menu music at index 0 and game music at
            // index 1.
            GameObject menuMusic = Go("MenuMusic", null), gameMusic = Go("GameBGSound", null);
            Add<SoundHandler>(Go("SoundHandler", null), s =>
            {
                s._BatHitAudio = new[] { Clip("BatHit"), Clip("BatPerfectHit") };
                s._WicketSound = new[] { Clip("WicketHit"), Clip("WicketBreak") };
                s._OutAudio = Clip("Out"); s._FourSixAudio = Clip("FourSix"); s._ButtonSound = Clip("Button"); s._GloveSound = Clip("Glove"); s._CroudOutSound = Clip("CrowdOut");
                s._Sound = new[] { menuMusic, gameMusic };
            });
            Add<ParticlesEffectHandler>(Go("ParticlesEffectHandler", null), p =>
            {
                p._BatHitEffect = Effect("BatHitEffect").transform;
                p._BatPerfectHitEffect = Effect("BatPerfectHitEffect").transform;
                // The pop-ups are in order Dot, Runs, Four, Six, Out. Only index 4, Out, uses the
                // ForOut pop type.
                p._ScorePopUp = Many(5, i => PopUp(new[] { "DotPopUp", "RunsPopUp", "FourPopUp", "SixPopUp", "OutPopUp" }[i], i == 4));
            });
            TestingEditorHandler testing = Go("TestingEditorHandler", null, typeof(TestingEditorHandler)).GetComponent<TestingEditorHandler>();
            // This handler gets the same TitleId constant that Fill writes into any canvas field
            // named _TitleId.
            Add<PlayerPrefAndPlayFebHandler>(Go("PlayerPrefAndPlayFebHandler", null), p => p._TitleId = TitleId);
            Go("TimeHandler", null, typeof(TimeHandler));
            Go("FPS", null, typeof(FPS));
            Go("ClearPlayerPrefs", null, typeof(ClearPlayerPrefs));
            Add<EditorScript>(Go("EditorScript", null), e => { e._TestingEditorHandler = testing; e._BowlerTarget = target.transform; });

            // The GUI: canvases loaded by name on the main screen manager, the restore pop-up on the second one.
            GameObject gui = Go("GuiHandler", null);
            // Canvases() builds every canvas prefab here, once per scene build.
            ScreenManager main = Add<ScreenManager>(Go("ScreenManager", gui.transform), s => s._Prefabs = Canvases());
            ScreenManager second = Add<ScreenManager>(Go("SecondryScreenManager", gui.transform), s => s._Prefabs = new[] { RestoreCanvas() });
            Add<GuiHandler>(gui, g =>
            {
                g._ScrMainScreenManager = main; g._SecondryScreenManager = second;
                // The two mission bars go to GuiHandler directly and are not registered with
                // either ScreenManager.
                g._ScrSecondryScreenManager = new[] { MissionBar("MissionBarPage"), MissionBar("MissionBarPagePause") };
                g._Feilder = layouts;
            });
        }

        static BowlerEditor.Bowler Bowler(string name, eHandedPlayer hand, eBowlerType type)
        {
            return new BowlerEditor.Bowler { _BowlerName = name, _eHandedPlayer = hand, _eBowlerType = type };
        }

        static BowlerEditor.PitchPoint Pitch(float x, float z)
        {
            return new BowlerEditor.PitchPoint { _V3PitchPosition = new Vector3(x, 0f, z) };
        }

        static AudioClip Clip(string name)
        {
            // Only the clip's name is set; it carries no audio data.
            return new AudioClip { name = name };
        }

        // A fielding layout: moves Feilder1..4 to its reference points when GuiHandler instantiates it.
        static GameObject Layout(string name, params Vector3[] places)
        {
            GameObject l = EngineHost.Prefab(Go(name, null));
            Add<MainFeilderPositionChangeManager>(l, m =>
            {
                // The four fielder slots start empty; only the reference points are filled here.
                m._MainFeilder = new Transform[4];
                // Each place is turned 180° about y and positioned relative to the layout root.
                m._MainReferenceFeilder = Many(4, i => { Transform t = Go("Place" + (i + 1), l.transform).transform; t.localPosition = places[i]; t.eulerAngles = new Vector3(0f, 180f, 0f); return t; });
            });
            return l;
        }

        static GameObject Effect(string name)
        {
            // Every effect and pop-up is a prefab carrying DestroyParticles.
            GameObject e = EngineHost.Prefab(Go(name, null));
            e.AddComponent<DestroyParticles>();
            return e;
        }

        static Transform PopUp(string name, bool forOut)
        {
            GameObject p = Effect(name);
            GameObject score = Go("Score", p.transform, typeof(TextMesh));
            // The score text floats 2 units above the effect's origin.
            score.transform.localPosition = new Vector3(0f, 2f, 0f);
            Add<AnimationCurveTest>(score, a =>
            {
                a._Score = score.GetComponent<TextMesh>();
                a._ePopType = forOut ? AnimationCurveTest.ePopType.ForOut : AnimationCurveTest.ePopType.Score;
                a._ePopUp = AnimationCurveTest.ePopUp.None;
            });
            return p.transform;
        }

        // Mission sets of three goals each; MissonCanvas also shows the set after the current one.
        static Mission[] Missions()
        {
            // Each tuple is (type, count, base, text). The base is non-zero only in "Score 20 runs
            // in 12 balls", where it is 12.
            var sets = new (eMissionType, int, int, string)[][]
            {
                new[] { (eMissionType.Mission_Score, 10, 0, "Score 10 runs in a match"), (eMissionType.Mission_Four, 1, 0, "Hit a four"), (eMissionType.Mission_Overs, 6, 0, "Bat for 1 over") },
                new[] { (eMissionType.Mission_Six, 1, 0, "Hit a six"), (eMissionType.Mission_Score_OverAll, 50, 0, "Score 50 runs in all"), (eMissionType.Mission_Three, 1, 0, "Run three") },
                new[] { (eMissionType.Mission_Score, 25, 0, "Score 25 runs in a match"), (eMissionType.Mission_Four_OverAll, 5, 0, "Hit 5 fours in all"), (eMissionType.Mission_Over_OverAll, 18, 0, "Face 3 overs in all") },
                new[] { (eMissionType.Mission_Six_Continually, 2, 0, "Hit 2 sixes in a row"), (eMissionType.Mission_Score_In_BallCount, 20, 12, "Score 20 runs in 12 balls"), (eMissionType.Mission_Two, 2, 0, "Run two twice") },
                new[] { (eMissionType.Mission_Four_Continually, 2, 0, "Hit 2 fours in a row"), (eMissionType.Mission_Six_OverAll, 5, 0, "Hit 5 sixes in all"), (eMissionType.Mission_Perefect_OutCount, 12, 0, "Get out on the 12th ball") },
                new[] { (eMissionType.Mission_Score, 50, 0, "Score a fifty"), (eMissionType.Mission_OverFour, 2, 0, "Hit 2 fours in an over"), (eMissionType.Mission_One_OverAll, 5, 0, "Run 5 singles in all") },
                new[] { (eMissionType.Mission_Score, 75, 0, "Score 75 runs in a match"), (eMissionType.Mission_OverSix, 2, 0, "Hit 2 sixes in an over"), (eMissionType.Mission_Two_OverAll, 5, 0, "Run 5 twos in all") },
                new[] { (eMissionType.Mission_Score, 100, 0, "Score a century"), (eMissionType.Mission_Three_OverAll, 5, 0, "Run 5 threes in all"), (eMissionType.Mission_One, 3, 0, "Run 3 singles in a match") },
            };
            // Each of the eight sets becomes one Mission with three goals, all using the same
            // completed text.
            return Array.ConvertAll(sets, s => new Mission { _MissionPack = Array.ConvertAll(s, g => new MissionPack
                { _eMissionType = g.Item1, _MissionCount = g.Item2, _MissionCountBase = g.Item3, _MissionName = g.Item4, _MissionCompletedText = "Completed" }) });
        }

        static AcheiementHandler.AcheiementPack[] Achievements()
        {
            // Eight achievements, each defined only by a goal type and a count.
            var goals = new[] { (AcheiementHandler.eMissionType.Mission_Score, 25), (AcheiementHandler.eMissionType.Mission_Score, 50),
                                (AcheiementHandler.eMissionType.Mission_Six_Continually, 2), (AcheiementHandler.eMissionType.Mission_Six_OverAll, 5),
                                (AcheiementHandler.eMissionType.Mission_Four_OverAll, 10), (AcheiementHandler.eMissionType.Mission_Over_OverAll, 60),
                                (AcheiementHandler.eMissionType.Mission, 1), (AcheiementHandler.eMissionType.GamePlayCount, 5) };
            return Array.ConvertAll(goals, g => new AcheiementHandler.AcheiementPack { _eMissionType = g.Item1, _MissionCount = g.Item2 });
        }
    }

    /// <summary>
    /// A UI event wired in the scene (a persistent call): calls the public method Method of the nearest canvas script
    /// or GuiHandler at or above this object that has it, with this object's transform when the method takes one.
    /// </summary>
    public class Wire : MonoBehaviour
    {
        /// <summary>
        /// The name of the public method to call. It is looked up by name on every Call.
        /// </summary>
        public string Method;

        public void Call()
        {
            // Searches from this object up through its parents. At each level it checks the canvas
            // script first, then GuiHandler. The first one with the method gets the call, and the
            // search stops.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (MonoBehaviour m in new MonoBehaviour[] { t.GetComponent<GUIItemsManager>(), t.GetComponent<GuiHandler>() })
                {
                    // GetComponent gives null when the component is absent, so that level is
                    // skipped and the search continues upward.
                    MethodInfo i = m == null ? null : m.GetType().GetMethod(Method);
                    if (i == null) continue;
                    // A method with parameters receives this object's transform as its single
                    // argument; otherwise it is called with none. If no match is found, nothing
                    // happens.
                    i.Invoke(m, i.GetParameters().Length == 0 ? null : new object[] { transform });
                    return;
                }
        }

        /// <summary>
        /// These overloads let string and float UI events bind to a Wire; the value itself is
        /// discarded.
        /// </summary>
        public void CallWith(string value) { Call(); }
        public void CallWith(float value) { Call(); }
    }
}
