/*
 * Runs the game's own MonoBehaviours and static helpers inside the running engine. Each test
 * builds GameObjects, drives frames with Engine.Step or Engine.RunFrames, and checks positions,
 * sizes, log lines or callbacks, then destroys what it made in a finally block. Statics the tests
 * change, such as the screen size and PhoneUtil's fields, are saved first and put back afterwards.
 * Two tests load real assets from the shipped bundles through AssetMgr, waiting on the load
 * callback with Game.Until.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Plugins.Scripts.Zero.View;
using Assets.Scripts.Zero.Base.LoadManager;
using Assets.Scripts.Zero.Core.Utils;
using Base.Utils;
using Core.Utils;
using Plugins.Components;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using Zero.TelnoLio.ConstEngine;
using Object = UnityEngine.Object;

namespace Zero.Tests
{
    // Job 22: MonoBehaviours and helpers run on objects in the running game (created here, destroyed after).
    [Collection("game")]
    public class ComponentTests
    {
        /// <summary>
        /// Passes when the two points are within 0.001 of each other, so float error from the
        /// layout maths does not fail a test. Vector2 arguments widen to Vector3 with z 0.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);

        [Fact]
        public void EtcAreaHidesItsImageAndSnapsToEachQuarter()
        {
            // The parent has neither a rect parent nor a Canvas, so its rect is just its
            // sizeDelta: 800 by 600.
            var parent = new GameObject("EtcParent", typeof(RectTransform));
            try
            {
                ((RectTransform)parent.transform).sizeDelta = new Vector2(800, 600);
                var go = new GameObject("Area", typeof(RectTransform));
                go.SetActive(false);
                go.transform.SetParent(parent.transform, false);
                go.AddComponent<Image>();
                var area = go.AddComponent<ETCArea>();
                // show is set while the object is still inactive, so the value is in place before
                // ETCArea's activation code runs. The Image is then found disabled once the object
                // is active.
                area.show = false;
                go.SetActive(true);
                Assert.False(go.GetComponent<Image>().enabled);
                var rt = (RectTransform)go.transform;
                // Each preset must give a quarter of the parent, 400 by 300, centred 200 and 150
                // from the parent's centre toward that corner. localPosition plus rect.center is
                // that centre in the parent's space.
                foreach (var (preset, x, y) in new[] { (ETCArea.AreaPreset.TopLeft, -1, 1), (ETCArea.AreaPreset.TopRight, 1, 1),
                    (ETCArea.AreaPreset.BottomLeft, -1, -1), (ETCArea.AreaPreset.BottomRight, 1, -1) })
                {
                    area.ApplyPreset(preset);
                    Near(new Vector2(400, 300), rt.rect.size);
                    Near(new Vector2(200 * x, 150 * y), (Vector2)rt.localPosition + rt.rect.center);
                }
                Vector3 pos = rt.localPosition;
                // Choose is not a corner, so the position must stay where the last preset left it.
                area.ApplyPreset(ETCArea.AreaPreset.Choose);
                Near(pos, rt.localPosition);
            }
            finally { Object.DestroyImmediate(parent); }
        }

        [Fact]
        public void ModifyTransformTakesTheScreenSizeWhenItChanges()
        {
            // The screen size is saved so the finally can restore it for the other tests.
            int w = Screen.width, h = Screen.height;
            var go = new GameObject("Modify", typeof(RectTransform), typeof(ModifyTransform));
            try
            {
                var rt = (RectTransform)go.transform;
                Engine.Step();
                // After one frame the component has copied the screen size into sizeDelta.
                Near(new Vector2(w, h), rt.sizeDelta);
                rt.sizeDelta = new Vector2(1, 1);
                // A changed sizeDelta survives the next frame: the component does not overwrite it
                // while the screen size stays the same, but does once it changes to 800 by 600.
                Engine.Step();
                Near(new Vector2(1, 1), rt.sizeDelta);
                Engine.SetScreenSize(800, 600);
                Engine.Step();
                Near(new Vector2(800, 600), rt.sizeDelta);
            }
            finally { Engine.SetScreenSize(w, h); Object.DestroyImmediate(go); }
        }

        // The pointer components, called through their handler interfaces as the event system calls them.
        [Fact]
        public void PointerComponentsCallBackOrLogAndIgnoreClickLetsClicksThrough()
        {
            var go = new GameObject("PointerObj", typeof(RectTransform), typeof(IgnoreClick), typeof(PointerEnterEvent), typeof(PointerExitEvent));
            try
            {
                // IgnoreClick answers false for the point tested here, so raycasts pass through
                // the object.
                Assert.False(go.GetComponent<ICanvasRaycastFilter>().IsRaycastLocationValid(new Vector2(10, 10), Camera.main));
                var data = new PointerEventData(EventSystem.current);
                void EnterExit() { go.GetComponent<IPointerEnterHandler>().OnPointerEnter(data); go.GetComponent<IPointerExitHandler>().OnPointerExit(data); }
                int mark = Game.Mark();
                EnterExit();
                // With no callbacks set, each of the two handlers logs the same message containing
                // the object's name, hence two lines.
                Assert.Equal(2, Game.LogSince(mark).Count(l => l == "PointerObj上的触发事件未添加"));
                var calls = new List<string>();
                go.GetComponent<PointerEnterEvent>().OnPointerEnterCallback = () => calls.Add("enter");
                go.GetComponent<PointerExitEvent>().OnPointerExitCallback = () => calls.Add("exit");
                EnterExit();
                Assert.Equal(new[] { "enter", "exit" }, calls);
            }
            finally { Object.DestroyImmediate(go); }
        }

        [Fact]
        public void InputCaretFixFindsTheCaretAndNudgesItUntilDisabled()
        {
            var go = new GameObject("Field", typeof(RectTransform), typeof(InputField));
            try
            {
                // Two frames let the InputField build its caret child, named after the field, and
                // let the component find it and give it the default UI material.
                var fix = go.AddComponent<testFixInputCaret>();
                Engine.RunFrames(2);
                Assert.Same(go.transform.Find("Field Input Caret"), fix.caretgo);
                Assert.Same(Graphic.defaultGraphicMaterial, fix.caretgo.GetComponent<CanvasRenderer>().GetMaterial());
                float x0 = fix.caretgo.position.x;
                var moves = new List<float>();
                // Watches up to 90 frames and records the first four changes of the caret's x.
                for (int i = 0; i < 90 && moves.Count < 4; i++)
                {
                    float x = fix.caretgo.position.x;
                    Engine.Step();
                    if (fix.caretgo.position.x != x) moves.Add(fix.caretgo.position.x - x);
                }
                // The caret is moved half a unit one way, then back, again and again.
                Assert.Equal(new[] { 0.5f, -0.5f, 0.5f, -0.5f }, moves);
                // Disabling the component puts the caret back at its starting x at once, and it
                // stays there over the next 30 frames.
                fix.enabled = false;
                Assert.Equal(x0, fix.caretgo.position.x);
                Engine.RunFrames(30);
                Assert.Equal(x0, fix.caretgo.position.x);
            }
            finally { Object.DestroyImmediate(go); }
        }

        [Fact]
        public void TooltipStartsHiddenShowsAtOffsetAndAccordionBringsItsParts()
        {
            var go = new GameObject("Tooltip");
            // The tooltip is added to an inactive object, and its offset is set before the object
            // is activated.
            go.SetActive(false);
            var tip = go.AddComponent<BoundTooltipItem>();
            new GameObject("Label", typeof(RectTransform), typeof(Text)).transform.SetParent(go.transform, false);
            var acc = new GameObject("Accordion", typeof(RectTransform), typeof(Accordion));
            try
            {
                tip.ToolTipOffset = new Vector3(5, -5, 0);
                go.SetActive(true);
                // Activating registers the instance, and the tooltip hides itself again at once,
                // so the object is inactive right after SetActive(true).
                Assert.False(go.activeSelf);
                Assert.Same(tip, BoundTooltipItem.Instance);
                tip.ShowTooltip("hint", new Vector3(100, 50, 0));
                Assert.True(tip.IsActive && tip.TooltipText.text == "hint");
                // The tooltip sits at the given point plus its offset: (100, 50, 0) + (5, -5, 0) =
                // (105, 45, 0).
                Near(new Vector3(105, 45, 0), go.transform.position);
                tip.HideTooltip();
                Assert.False(go.activeSelf);
                // Adding an Accordion must also add a VerticalLayoutGroup, a ContentSizeFitter and
                // a ToggleGroup to its object.
                Assert.True(acc.GetComponent<VerticalLayoutGroup>() && acc.GetComponent<ContentSizeFitter>() && acc.GetComponent<ToggleGroup>());
            }
            finally { Object.DestroyImmediate(go); Object.DestroyImmediate(acc); }
        }

        // CoroutineCore, DelayTool and KeyBoardManager: the helpers that live on their own objects.
        [Fact]
        public void HelperObjectsRunDelaysStopCoroutinesAndComeBack()
        {
            var go = new GameObject("Cores");
            int ticks = 0;
            IEnumerator Count() { while (true) { ticks++; yield return null; } }
            go.AddComponent<CoroutineCore>().StartCoroutine(Count());
            // The coroutine ticks once per frame while its host object lives.
            Engine.RunFrames(2);
            Assert.True(ticks >= 2);
            Object.Destroy(go);
            // Destroy takes effect at the end of the frame, so one Step is needed before the
            // coroutine counts as stopped. After that the count must not move.
            Engine.Step();
            int at = ticks;
            Engine.RunFrames(3);
            Assert.Equal(at, ticks);

            // made records whether this test creates the DelayTool instance, so only an instance
            // it made is destroyed at the end.
            bool made = DelayTool.instance == null;
            int fired = 0;
            DelayTool.delayFunc(0.5f, () => fired++);
            // After 0.25 seconds the 0.5 second delay has not passed. After a second 0.25 and a
            // few frames it has fired exactly once.
            Engine.Step(0.25f);
            Assert.Equal(0, fired);
            Engine.Step(0.25f);
            Engine.RunFrames(3);
            Assert.Equal(1, fired);
            if (made) Object.DestroyImmediate(DelayTool.instance.gameObject);

            var keys = KeyBoardManager.instance;
            // Once its object is destroyed, the old instance compares equal to null. The instance
            // getter then makes a new one on a root object named KeyBoardManager.
            Object.Destroy(keys.gameObject);
            Engine.Step();
            Assert.True(KeyBoardManager.instance && keys == null);
            Assert.Same(KeyBoardManager.instance.gameObject, GameObject.Find("KeyBoardManager"));
        }

        [Fact]
        public void StaticHelpersColourRotateRemapAndReadThePhone()
        {
            Assert.Equal("<color='#FF0000'>hit</color>", ColorConst.FormateColor("hit", ColorConst.COLOR_START_PRE + ColorConst.FaceKeyValue["#R"] + ">{0}" + ColorConst.FaceKeyValue["#n"]));
            var v = new Vector3(1, 2, 3);
            // Turning by Vector3.back flips x and z, a half turn about y. Turning by right matches
            // a quarter turn about y, so (1, 2, 3) becomes (3, 2, -1).
            Near(new Vector3(-1, 2, -3), TransformUtils.rotateByDir(v, Vector3.back));
            Near(v, TransformUtils.rotateByDir(v, Vector3.forward));
            Near(new Vector3(3, 2, -1), TransformUtils.rotateByDir(v, Vector3.right));
            // rotateByAngle turns about the given axis. 180 degrees about x flips y and z, and 90
            // degrees about up gives the same result as rotateByDir with right.
            Near(new Vector3(1, -2, -3), TransformUtils.rotateByAngle(180, v, Vector3.right));
            Near(new Vector3(-1, 2, -3), TransformUtils.rotateByAngle(180, v, Vector3.up));
            Near(v, TransformUtils.rotateByAngle(0, v, Vector3.up));
            Near(new Vector3(3, 2, -1), TransformUtils.rotateByAngle(90, v, Vector3.up));
            var rect = new GameObject("Rect", typeof(RectTransform));
            Assert.Same(rect.transform, rect.transform.rectTransform());
            // For a component whose transform is not a RectTransform, the extension gives null.
            Assert.Null(Camera.main.rectTransform());
            Object.DestroyImmediate(rect);
            // 5 lies halfway through 0..10, so it maps to 50 in 0..100.
            Assert.Equal(50f, 5f.Remap(0, 10, 0, 100));

            // PhoneUtil's statics are saved first and restored in the finally, since the test
            // overwrites them.
            string nm = PhoneUtil.nm, ip = PhoneUtil.ip;
            int wifi = PhoneUtil.WifiStrength, state = PhoneUtil.BatteryState;
            try
            {
                PhoneUtil.GetNetWorkType();
                Assert.Equal(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "WIFI"
                    : Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? "3G" : "NONE", PhoneUtil.nm);
                // Each wifi strength maps to a bar count: -50 gives 5, -70 gives 4, -80 gives 3,
                // -100 gives 2, -101 gives 1 and -200 gives 0.
                var bars = new Dictionary<int, int> { [-50] = 5, [-70] = 4, [-80] = 3, [-100] = 2, [-101] = 1, [-200] = 0 };
                foreach (var b in bars) { PhoneUtil.WifiStrength = b.Key; Assert.True(b.Value == PhoneUtil.GetPhoneWifiValue(), "wifi " + b.Key); }
                // State 2 counts as charging, and state 1 does not.
                PhoneUtil.SetBatteryState(2);
                Assert.True(PhoneUtil.IsBatteryCharge());
                PhoneUtil.SetBatteryState(1);
                Assert.False(PhoneUtil.IsBatteryCharge());
                // ip is cleared so GetIPAddress must read it again, from Network.player.ipAddress.
                PhoneUtil.ip = null;
                PhoneUtil.GetIPAddress();
                Assert.Equal(Network.player.ipAddress, PhoneUtil.ip);
            }
            finally { PhoneUtil.nm = nm; PhoneUtil.ip = ip; PhoneUtil.WifiStrength = wifi; PhoneUtil.BatteryState = state; }
        }

        /// <summary>
        /// Starts a load through AssetMgr and waits with Game.Until for the callback, failing with
        /// the url if it never runs. Returns the loaded main asset.
        /// </summary>
        static Object LoadShipped(string url)
        {
            Object asset = null;
            bool done = false;
            AssetMgr.AddLoad<GameObject>(url, l => { asset = l.MainAsset; done = true; });
            Assert.True(Game.Until(() => done), url + " did not load");
            return asset;
        }

        // AssetList and StartLoadView on assets of the shipped bundles, loaded through AssetMgr.
        [Fact]
        public void ShippedBundlesGiveAnAssetListAndAStartLoadView()
        {
            var shaders = ((GameObject)LoadShipped("Zero/Shader/ShaderList")).GetComponent<AssetList>().list;
            // The shader list must hold exactly these two shaders, in this order.
            Assert.Equal(new[] { "X1/Diffuse", "UI/Default" }, shaders.Select(s => s.name));

            var go = (GameObject)Object.Instantiate(LoadShipped("Zero/UI/Module/FirstLoad/UFirstLoadView"));
            try
            {
                var view = new StartLoadView();
                view.Init(go);
                Text progress = go.transform.Find("TextProgress").GetComponent<Text>();
                Assert.Equal("正在加载......", progress.text);
                // Byte counts under 1024 show as B. KB values are whole and cut down, so 1536
                // bytes shows as 1KB.
                view.UpdateDownloadSize(500, 1536);
                Assert.Equal("已下载: 500B / 1KB", progress.text);
                // 1048575 bytes is one short of 1024 KB, so it shows as 1023KB. 5500000 bytes is
                // about 5.2452 MB, cut to two decimals as 5.24MB.
                view.UpdateDownloadSize(1048575, 5500000);
                Assert.Equal("已下载: 1023KB / 5.24MB", progress.text);
                // With nothing to download, the text falls back to the loading message.
                view.UpdateDownloadSize(0, 0);
                Assert.Equal("正在加载......", progress.text);
                var layer = GameObject.Find("URoot/Canvas/LowLayer").transform;
                go.transform.position = new Vector3(7, 8, 9);
                go.transform.localScale = new Vector3(2, 2, 2);
                // SetParent resets the local position and scale, whatever they were before.
                view.SetParent(layer);
                Assert.Same(layer, go.transform.parent);
                Near(Vector3.zero, go.transform.localPosition);
                Near(Vector3.one, go.transform.localScale);
                view.Dispose();
                // Dispose destroys the view's object, which is gone after the next frame.
                Engine.Step();
                Assert.True(go == null);
            }
            finally { if (go) Object.DestroyImmediate(go); }
        }
    }
}
