// The canvas prefabs the scene gives ScreenManager and GuiHandler, each with the GUIItem buttons its OnSelectedEvent
// names; the references a canvas script reads and nothing here sets get blank placeholders (see Fill).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds every canvas prefab for the main ScreenManager, in the order of the returned
        /// array. Each entry names its root and its GUIItem buttons, then wires whatever the canvas
        /// script needs beyond Fill's placeholders.
        /// </summary>
        static GameObject[] Canvases()
        {
            return new[]
            {
                Canvas<MainMenuScript>("MainMenuCanvas", "PlayButton SettingButton MissionButton StatsButton LeaderBoardButton AchievementButton GooglePlayButton RemoveAdsButton LoginButton ReturnToMenu", (c, r) =>
                {
                    // One LoginButton object serves both login fields, so showing or hiding either
                    // one changes the same button.
                    c._LoginButton = c._FbLoginButton = Child(r, "LoginButton");
                    c._AchievementButton = Child(r, "AchievementButton"); c._LeaderBoardButton = Child(r, "LeaderBoardButton");
                    c._PlayBtn = (RectTransform)Child(r, "PlayButton").transform;
                    // Both friends-panel fields hold the same handler. The invite panel is that
                    // handler's own object, so the panel and its handler always match.
                    c._scrFriendsPanelHandler = c._sFriendsPanelHandler = Friends(r, FriendRow(true));
                    c._FbInviteFriendPanel = c._sFriendsPanelHandler.gameObject;
                    // Anim adds a SelectionPanel child whose GUIAnimator has two states: x = 300
                    // for state 0 and x = 0 for state 1.
                    c._SelectionPanelAnimator = Anim(r);
                    c._Scroller = Ui("Scroller", r, typeof(TestingGUI));
                    c._LoadingTexture = new[] { new Texture(), new Texture() };
                    // InviteAllButton is looked up under the friends panel, not under r, because
                    // Friends created it as a child of that panel.
                    c.mCustomButtons = new[] { Child(r, "GooglePlayButton"), Child(r, "RemoveAdsButton"), Child(c._FbInviteFriendPanel.transform, "InviteAllButton"),
                                               Txt("Title", r, "SLOG CRICKET").gameObject, Child(r, "ReturnToMenu") };
                }),
                Settings("SettingScreenCanvas", false),
                Settings("SettingScreenCanvasWithAlphonso", true),
                Canvas<MissonCanvas>("MainMenuMissionCanvas", "BackButton BackGround", (c, r) =>
                {
                    // withNext is left at true here, so this canvas gets NextMission1..3 besides
                    // the current goals.
                    Missions(r, out c._MissionSet, out c._Mission, out c._NextMission, out c._Tick);
                    c._TouchtoContinueText = Txt("TouchToContinue", r, "TOUCH TO CONTINUE").gameObject;
                }),
                Canvas<PlayerStatusCanvas>("PlayerStatusCanvas", "BackButton LoginButton LogOutButton ShareButton", (c, r) =>
                {
                    c._FbLoginButton = Child(r, "LoginButton"); c._ShareBtn = Child(r, "ShareButton");
                    // NameField wires the input's edits to OnNameChange and OnCompleteEditing on
                    // the nearest canvas script that has them.
                    c._IInputfield = NameField(r);
                }),
                Canvas<ProfileDetailCanvas>("ProfileDetailCanvas", "LoginButton RHBBtnNormal LHBBtnNormal ContinueButton", (c, r) =>
                {
                    c._FbLoginButton = Child(r, "LoginButton");
                    c._ContinueButton = Child(r, "ContinueButton");
                    // The continue button and the loading bar start hidden; the canvas script has
                    // to activate them itself.
                    c._ContinueButton.SetActive(false);
                    c._IInputfield = NameField(r);
                    c._LoadingBar = Ui("LoadingBar", r);
                    c._LoadingBar.SetActive(false);
                }),
                Canvas<MultiplierCanvas>("MultiplierCanvas", "CloseButton VideoAdButton", (c, r) => Txt("Offer", r, "WATCH A VIDEO TO DOUBLE YOUR SCORE")),
                Canvas<MultiplierCanvas>("MultiplierCanvasGamePlay", "CloseButton VideoAdButton", (c, r) => Txt("Offer", r, "WATCH A VIDEO TO DOUBLE YOUR SCORE")),
                Canvas<BowlerDetailsCanvas>("BowlerDetailsCanvas", "BackGround", (c, r) =>
                {
                    // _V3BallspeedIndicator is filled by reflection with three rotations about z:
                    // +60, 0 and -60 degrees.
                    Set(c, "_V3BallspeedIndicator", new[] { new Vector3(0f, 0f, 60f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, -60f) });
                    Txt("TapToBowl", r, "TAP TO CONTINUE");
                }),
                Canvas<GamePlayCanvas>("GamePlayCanvas", "PauseButton", (c, r) =>
                {
                    c._PauseBtn = (RectTransform)Child(r, "PauseButton").transform;
                    // Creates Ball1..Ball6. Each starts with a single space rather than an empty
                    // string.
                    c._tBalls = Many(6, i => Txt("Ball" + (i + 1), r, " "));
                    // The slider and its Wire share one object. Wire.Call looks for OnSpeedSlider
                    // from this object upward, so the slider must stay under the GamePlayCanvas
                    // root.
                    c._sSpeedSlider = Ui("SpeedSlider", r, typeof(Slider), typeof(Wire)).GetComponent<Slider>();
                    Wire speed = c._sSpeedSlider.GetComponent<Wire>();
                    speed.Method = "OnSpeedSlider";
                    c._sSpeedSlider.maxValue = 5f;
                    // The float CallWith overload fits onValueChanged; it drops the value and only
                    // triggers the named method. The slider's range is its default minimum up to
                    // 5.
                    c._sSpeedSlider.onValueChanged.AddListener(speed.CallWith);
                    // A click on DoubleScoreOffer calls VideoAdsPopUp on the first script above it
                    // that has that method.
                    c._OfferInfoEnable = UiButton("DoubleScoreOffer", r, "VideoAdsPopUp").gameObject;
                    c._OfferInfoDisable = Ui("OfferInfoDisable", r); c._OfferInfoDisable.SetActive(false);
                    c._OfferInfoRunning = Txt("OfferRunning", r, "DOUBLE SCORE ON").gameObject; c._OfferInfoRunning.SetActive(false);
                    c._GoScoreMultiplier = Txt("ScoreMultiplier", r, "x2").gameObject; c._GoScoreMultiplier.SetActive(false);
                    // The mission pop-up waits at its hidden point above the shown one and slides between them.
                    c._gMissionBar = Ui("MissionPopUp", r); c._gMissionBar.transform.localPosition = MissionHidden; c._gMissionBar.SetActive(false);
                    // MissionText is a child of the pop-up, so it moves and hides together with
                    // the bar.
                    c._tMissionText = Txt("MissionText", c._gMissionBar.transform);
                    c._sMissionMovement = Add<MissionMovement>(c._gMissionBar);
                    // A separate marker at the same hidden point gives MissionMovement a fixed
                    // place to return to while the bar itself moves.
                    Transform hidden = Ui("MissionHidden", r).transform;
                    hidden.localPosition = MissionHidden;
                    // mt_DisableReference is set by reflection before Fill runs, so Fill leaves it
                    // alone.
                    Set(c._sMissionMovement, "mt_DisableReference", hidden);
                    // r is passed as root, so any placeholder Fill creates for MissionMovement
                    // hangs under the canvas root, not under the pop-up.
                    Fill(c._sMissionMovement, r);
                }),
                Canvas<PauseScreenCanvas>("PauseScreenCanvas", "ResumeButton MenuButton SoundOnButton SoundOffButton", (c, r) =>
                {
                    c._GoSoundOn = Child(r, "SoundOnButton"); c._GOSoundOff = Child(r, "SoundOffButton");
                    // withNext is false, so _NextMission becomes an empty array and no NextMission
                    // texts are built.
                    Missions(r, out c._MissionSet, out c._Mission, out c._NextMission, out c._Tick, false);
                }),
                Canvas<ReviveCanvas>("ReviveCanvas", "ContinueButton CloseButton", (c, r) =>
                {
                    c._MainText = Txt("MainText", r, "OUT!"); c._AppealText = Txt("AppealText", r, "RUNS TO BEAT YOUR BEST");
                    c._BestText = Txt("BestText", r, "Best"); c.CurrentText = Txt("CurrentText", r, "Current");
                }),
                Canvas<GameOverMissionCanvas>("GameOverMissionCanvas", "BackGround", (c, r) =>
                    Missions(r, out c._MissionSet, out c._Mission, out c._NextMission, out c._Tick)),
                Canvas<GameOverCanvas>("GameOverCanvas", "HomeButton ReplayButton FbLoginButton", (c, r) =>
                {
                    c._FbLoginButton = c._LoginButton = Child(r, "FbLoginButton");
                    c._scrFriendsPanelHandler = c._sFriendsPanelHandler = Friends(r, FriendRow(false));
                    c._FbInviteFriendPanel = c._sFriendsPanelHandler.gameObject;
                    c._GoMultiplier = UiButton("MultiplierButton", r, "LoadMultiplierCanvas").gameObject;
                }),
                Canvas<CreditCanvas>("CreditCanvas", "BackButton MoreGamesButton", (c, r) => { c._MoreGamesButton = Child(r, "MoreGamesButton"); Txt("Credits", r, "SLOG CRICKET"); }),
                Canvas<LoadingCanvas>("LoadingScreenCanvas", "", (c, r) => Txt("Loading", r, "LOADING...")),
                Canvas<TutorialsCanvasScreen>("TutorialsCanvas", "SkipButton", (c, r) => Txt("Hint", r, "SWIPE TO PLAY A SHOT")),
                Canvas<TutorialsFinishCanvas>("TutorialsFinishCanvas", "CONTINUEButton", (c, r) => Txt("Done", r, "WELL PLAYED!")),
            };
        }

        /// <summary>
        /// Builds one settings canvas. micOptOut adds the two OptOut buttons to the button list and
        /// also decides whether their fields are set, so the two cannot disagree.
        /// </summary>
        static GameObject Settings(string name, bool micOptOut)
        {
            // For example, micOptOut = true appends " OptOutOn OptOutOff", which gives thirteen
            // GUIItem buttons instead of eleven.
            return Canvas<SettingScreenCanvas>(name, "BackButton SoundButtonOn SoundButtonOff RHBBtnNormal LHBBtnNormal FbLoginButton FbLogoutButton GpLoginButton GpLogoutButton CreditsViewButton PrivacyPolicyViewButton"
                + (micOptOut ? " OptOutOn OptOutOff" : ""), (c, r) =>
            {
                c._GoSoundOn = Child(r, "SoundButtonOn"); c._GoSoundOff = Child(r, "SoundButtonOff");
                // The logout button is also stored as _FbInviteFriendPanel, so that field points
                // at the same object as _GoFbLogOut.
                c._FbLoginButton = c._GoFbLogin = Child(r, "FbLoginButton"); c._FbInviteFriendPanel = c._GoFbLogOut = Child(r, "FbLogoutButton");
                c._GoGpLogin = Child(r, "GpLoginButton"); c._GoGpLogOut = Child(r, "GpLogoutButton");
                // Without the opt-out, _OptOutOn and _OptOutOff stay null until Fill gives them
                // blank objects named OptOutOn and OptOutOff. Those blanks are not the GUIItem
                // buttons.
                if (micOptOut) { c._OptOutOn = Child(r, "OptOutOn"); c._OptOutOff = Child(r, "OptOutOff"); }
                // The four login and logout buttons go in this order: Facebook login, Facebook
                // logout, Google Play login, Google Play logout.
                c.mCustomButtons = new[] { c._GoFbLogin, c._GoFbLogOut, c._GoGpLogin, c._GoGpLogOut };
                c._Title = Txt("Title", r, "SLOG CRICKET").gameObject;
            });
        }

        static GameObject RestoreCanvas()
        {
            // The restore pop-up goes to the second ScreenManager. Its three GUIItem buttons are
            // made by Canvas before this callback looks two of them up.
            return Canvas<RestoreHandler>("RestoreCanvas", "Restore Continue Cross", (c, r) =>
            {
                c._Button = new[] { Child(r, "Restore"), Child(r, "Continue") };
                // Restore and Continue each get a Button component, which starts disabled.
                foreach (GameObject b in c._Button) b.AddComponent<Button>().enabled = false;
                c._SelectionPanelAnimator = Anim(r);
                c._OldUser = Txt("OldUser", r, "A SAVED GAME WAS FOUND").gameObject; c._OldUser.SetActive(false);
                c._LoadingBar = Ui("LoadingBar", r);
                // The loading bar holds a reference back to its RestoreHandler and gets two blank
                // textures and a frame count of 10.
                Add<LoadingBar>(c._LoadingBar, l => { l._RestoreHandler = c; l._LoadingTexture = new[] { new Texture(), new Texture() }; l._FrameCount = 10; });
            });
        }

        static GameObject MissionBar(string name)
        {
            // A mission bar has no buttons and no setup callback, so everything its script reads
            // comes from Fill.
            return Canvas<MissioncanvasBar>(name, "", null);
        }

        // ---- helpers ----

        const string TitleId = "5C1A";
        /// <summary>
        /// The point the mission pop-up and its marker start at: 2 units above the canvas origin.
        /// </summary>
        static readonly Vector3 MissionHidden = new Vector3(0f, 2f, 0f);

        /// <summary>
        /// Creates the root with script T, then one GUIItem child for each space-separated name; an
        /// empty list makes none. Next it runs set and finally Fill. Because set runs before Fill,
        /// fields it assigns are no longer null and Fill leaves them as they are.
        /// </summary>
        static GameObject Canvas<T>(string name, string buttons, Action<T, Transform> set) where T : GUIItemsManager
        {
            // EngineHost.Prefab receives the root before anything is attached to it.
            GameObject root = EngineHost.Prefab(Ui(name, null));
            T c = root.AddComponent<T>();
            // RemoveEmptyEntries means doubled spaces or an empty string add no nameless buttons.
            foreach (string b in buttons.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Ui(b, root.transform, typeof(GUIItem));
            if (set != null) set(c, root.transform);
            Fill(c, root.transform);
            return root;
        }

        static GameObject Child(Transform root, string name)
        {
            // Transform.Find searches direct children only, unless the name is a path. A missing
            // name returns null and .gameObject then throws, so each name must be created
            // beforehand.
            return root.Find(name).gameObject;
        }

        /// <summary>
        /// Creates a child with a Button and a Wire. A click runs Wire.Call, which calls method on
        /// the first canvas script or GuiHandler found from the button upward.
        /// </summary>
        static Button UiButton(string name, Transform parent, string method)
        {
            GameObject g = Ui(name, parent, typeof(Button), typeof(Wire));
            g.GetComponent<Wire>().Method = method;
            // The listener is bound to this one Wire, so other Wires added to the object later are
            // not triggered by clicks.
            g.GetComponent<Button>().onClick.AddListener(g.GetComponent<Wire>().Call);
            return g.GetComponent<Button>();
        }

        static InputField NameField(Transform root)
        {
            GameObject g = Ui("NameInput", root, typeof(InputField));
            InputField f = g.GetComponent<InputField>();
            // Two Wires sit on the same object. Each listener is bound to its own Wire instance,
            // so edits call OnNameChange and the end of editing calls OnCompleteEditing.
            f.onValueChanged.AddListener(Add<Wire>(g, w => w.Method = "OnNameChange").CallWith);
            f.onEndEdit.AddListener(Add<Wire>(g, w => w.Method = "OnCompleteEditing").CallWith);
            return f;
        }

        static GUIAnimator Anim(Transform root)
        {
            // Many builds two states. For i = 0, x = 300 × (1 − 0) = 300, and for i = 1, x = 0.
            return Add<GUIAnimator>(Ui("SelectionPanel", root), a => a._GUIAnimationState = Many(2, i => new GUIAnimator.GUIAnimationState { _Position = new Vector3(300f * (1 - i), 0f, 0f) }));
        }

        // The current mission set's goals with their ticks and, where the screen shows it, the next set.
        static void Missions(Transform r, out Text set, out Text[] current, out Text[] next, out GameObject[] ticks, bool withNext = true)
        {
            // The set label starts empty; the canvas script fills in the text.
            set = Txt("MissionSet", r);
            current = Many(3, i => Txt("Mission" + (i + 1), r));
            // Without withNext, the result is an empty array, never null, so code can read its
            // Length safely.
            next = withNext ? Many(3, i => Txt("NextMission" + (i + 1), r)) : new Text[0];
            // Done1..Done3 are created showing DONE and then hidden. A tick stays invisible until
            // something activates it.
            ticks = Many(3, i => { GameObject t = Txt("Done" + (i + 1), r, "DONE").gameObject; t.SetActive(false); return t; });
        }

        // The Facebook friends panel: one row per friend is copied from the row prefab into its list.
        static FriendsPanelHandler Friends(Transform root, GameObject row)
        {
            GameObject panel = Ui("FriendsPanel", root);
            // The select-all button is created as a GUIItem directly under the panel; the main
            // menu later finds it there by name.
            GameObject invite = Ui("InviteAllButton", panel.transform, typeof(GUIItem));
            return Add<FriendsPanelHandler>(panel, f =>
            {
                Set(f, "mpGoFbFriendItem", row);
                Set(f, "mTrFbFriendsListHolder", Ui("FriendsList", panel.transform).transform);
                Set(f, "mV3FbFriendItemScale", Vector3.one);
                // Rows are spaced 80 units apart, going downward (negative y). This matches
                // SlotSize, which is also 80; Spacing adds a separate 10.
                Set(f, "miFriendItemYDiff", -80);
                Set(f, "mGoSelectAllButton", invite);
                f.SlotSize = 80f; f.Spacing = 10f;
            });
        }

        // A friend row; only the main menu handles a challenge (OnChallengeCall), so only its rows have SendButton.
        static GameObject FriendRow(bool challenge)
        {
            // The row is built from a RectTransform root with a FriendItem component and handed to
            // EngineHost.Prefab.
            GameObject row = EngineHost.Prefab(Ui("FriendItem", null, typeof(FriendItem)));
            Txt("Name", row.transform); Txt("ScoreValue", row.transform); Ui("Image", row.transform, typeof(Image));
            // Each button's label is a child Text named Text. The Invite label is the same on
            // every row.
            Txt("Text", UiButton("InviteButton", row.transform, "OnInviteCall").transform, "Invite");
            if (challenge) Txt("Text", UiButton("SendButton", row.transform, "OnChallengeCall").transform, "Challenge");
            // Fill runs only after the children exist, so only FriendItem fields still null at
            // this point get placeholders.
            Fill(row.GetComponent<FriendItem>(), row.transform);
            row.SetActive(false);   // a row wakes once FriendsPanelHandler has named it after its friend
            return row;
        }

        // Unity's defaults for what a canvas script's inspector left unset: empty strings and arrays, and a blank
        // object of its own (named after the field) for each reference to a GameObject, Transform or UI element.
        static void Fill(Component c, Transform root)
        {
            // Walks from the script's concrete type up through its base types. It stops before
            // GUIItemsManager or MonoBehaviour, so fields declared on those two types are never
            // filled.
            for (Type t = c.GetType(); t != typeof(GUIItemsManager) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields Unity would serialize (public, or marked SerializeField) that
                    // still read null are filled. Value-type fields box to a non-null value, so
                    // they are always skipped.
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    // The placeholder object is named after the field without leading underscores;
                    // for example, _LoadingBar becomes LoadingBar.
                    string name = f.Name.TrimStart('_');
                    // Fields whose type is not listed below, such as plain classes or other
                    // components, are left null.
                    if (ft == typeof(string)) f.SetValue(c, f.Name == "_TitleId" ? TitleId : "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(GameObject)) f.SetValue(c, Ui(name, root));
                    else if (ft == typeof(Transform) || ft == typeof(RectTransform)) f.SetValue(c, Ui(name, root).transform);
                    else if (ft == typeof(Material)) f.SetValue(c, new Material());
                    else if (ft == typeof(Texture)) f.SetValue(c, new Texture());
                    else if (ft.Namespace == "UnityEngine.UI" || ft == typeof(GUIAnimator)) f.SetValue(c, Ui(name, root, ft).GetComponent(ft));
                }
        }
    }
}
