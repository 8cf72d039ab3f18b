using System;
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
    /// <summary>Job 22: MonoBehaviours and helpers run on objects in the running game (created here, destroyed after).</summary>
    [Collection("game")]
    public class ComponentTests
    {
        static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
        static void Frames(int n, float dt = 1f / 30) { for (int i = 0; i < n; i++) Engine.Step(dt); }

        // An object built inactive, as a prefab clone before it wakes; the caller sets fields then activates it.
        static GameObject Sleeping(string name, Transform parent, params Type[] types)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            if (parent) go.transform.SetParent(parent, false);
            foreach (var t in types) go.AddComponent(t);
            return go;
        }

        [Fact]
        public void EtcAreaHidesItsImageAndSnapsToEachQuarter()
        {
            var parent = new GameObject("EtcParent", typeof(RectTransform));
            try
            {
                ((RectTransform)parent.transform).sizeDelta = new Vector2(800, 600);
                var go = Sleeping("Area", parent.transform, typeof(Image), typeof(ETCArea));
                var area = go.GetComponent<ETCArea>();
                area.show = false;
                go.SetActive(true);
                Assert.False(go.GetComponent<Image>().enabled);

                var rt = (RectTransform)go.transform;
                var quarters = new Dictionary<ETCArea.AreaPreset, Vector2>
                {
                    [ETCArea.AreaPreset.TopLeft] = new Vector2(-200, 150), [ETCArea.AreaPreset.TopRight] = new Vector2(200, 150),
                    [ETCArea.AreaPreset.BottomLeft] = new Vector2(-200, -150), [ETCArea.AreaPreset.BottomRight] = new Vector2(200, -150),
                };
                foreach (var q in quarters)
                {
                    area.ApplyPreset(q.Key);
                    Near(new Vector2(400, 300), rt.rect.size);
                    Near(q.Value, (Vector2)rt.localPosition + rt.rect.center);
                }
                Vector3 pos = rt.localPosition; Vector2 size = rt.sizeDelta, min = rt.anchorMin;
                area.ApplyPreset(ETCArea.AreaPreset.Choose);
                Near(pos, rt.localPosition); Near(size, rt.sizeDelta); Near(min, rt.anchorMin);
            }
            finally { Object.DestroyImmediate(parent); }
        }

        [Fact]
        public void ModifyTransformTakesTheScreenSizeWhenItChanges()
        {
            int w = Screen.width, h = Screen.height;
            var go = new GameObject("Modify", typeof(RectTransform));
            try
            {
                go.AddComponent<ModifyTransform>();
                var rt = (RectTransform)go.transform;
                Frames(1);
                Near(new Vector2(w, h), rt.sizeDelta);
                rt.sizeDelta = new Vector2(1, 1);
                Frames(1);
                Near(new Vector2(1, 1), rt.sizeDelta);
                Engine.SetScreenSize(800, 600);
                Frames(1);
                Near(new Vector2(800, 600), rt.sizeDelta);
            }
            finally { Engine.SetScreenSize(w, h); Object.DestroyImmediate(go); }
        }

        /// <summary>The pointer components, called through their handler interfaces as the event system calls them.</summary>
        [Fact]
        public void PointerComponentsCallBackOrLogAndIgnoreClickLetsClicksThrough()
        {
            var go = new GameObject("PointerObj", typeof(RectTransform), typeof(IgnoreClick), typeof(PointerEnterEvent), typeof(PointerExitEvent));
            try
            {
                Assert.False(go.GetComponent<ICanvasRaycastFilter>().IsRaycastLocationValid(new Vector2(10, 10), Camera.main));
                var data = new PointerEventData(EventSystem.current);
                int mark = Game.Mark();
                go.GetComponent<IPointerEnterHandler>().OnPointerEnter(data);
                go.GetComponent<IPointerExitHandler>().OnPointerExit(data);
                Assert.Equal(2, Game.LogSince(mark).Count(l => l == "PointerObj上的触发事件未添加"));
                var calls = new List<string>();
                go.GetComponent<PointerEnterEvent>().OnPointerEnterCallback = () => calls.Add("enter");
                go.GetComponent<PointerExitEvent>().OnPointerExitCallback = () => calls.Add("exit");
                mark = Game.Mark();
                go.GetComponent<IPointerEnterHandler>().OnPointerEnter(data);
                go.GetComponent<IPointerExitHandler>().OnPointerExit(data);
                Assert.Equal(new[] { "enter", "exit" }, calls);
                Assert.False(Game.Logged("触发事件未添加", mark));
            }
            finally { Object.DestroyImmediate(go); }
        }

        [Fact]
        public void InputCaretFixFindsTheCaretAndNudgesItUntilDisabled()
        {
            var go = new GameObject("Field", typeof(RectTransform), typeof(InputField));
            try
            {
                float t0 = Time.time;
                var fix = go.AddComponent<testFixInputCaret>();
                Assert.Null(fix.caretgo);
                Frames(2);
                Assert.Same(go.transform.Find("Field Input Caret"), fix.caretgo);
                Assert.Same(Graphic.defaultGraphicMaterial, fix.caretgo.GetComponent<CanvasRenderer>().GetMaterial());
                float x0 = fix.caretgo.position.x;
                var moves = new List<(float at, float dx)>();
                while (moves.Count < 4 && Time.time < t0 + 3)
                {
                    float x = fix.caretgo.position.x;
                    Frames(1);
                    if (fix.caretgo.position.x != x) moves.Add((Time.time, fix.caretgo.position.x - x));
                }
                // Ticks from 1 s on, every 0.2 s: 0, +0.5, -0.5, 0, +0.5 ...; the first visible move is the second tick.
                Assert.Equal(new[] { 0.5f, -0.5f, 0.5f, -0.5f }, moves.Select(m => m.dx));
                Assert.InRange(moves[0].at - t0, 1.2f, 1.3f);
                Assert.InRange(moves[1].at - moves[0].at, 0.15f, 0.25f);
                Assert.InRange(moves[2].at - moves[1].at, 0.35f, 0.45f);
                fix.enabled = false;
                float xs = fix.caretgo.position.x;
                Frames(30);
                Assert.Equal(xs, fix.caretgo.position.x);
                Assert.Equal(x0, xs);
            }
            finally { Object.DestroyImmediate(go); }
        }

        [Fact]
        public void TooltipStartsHiddenShowsAtOffsetAndAccordionBringsItsParts()
        {
            var go = Sleeping("Tooltip", null, typeof(BoundTooltipItem));
            var label = new GameObject("Label", typeof(RectTransform), typeof(Text));
            label.transform.SetParent(go.transform, false);
            var acc = new GameObject("Accordion", typeof(RectTransform));
            try
            {
                var tip = go.GetComponent<BoundTooltipItem>();
                tip.ToolTipOffset = new Vector3(5, -5, 0);
                go.SetActive(true);
                Assert.False(go.activeSelf);
                Assert.Same(label.GetComponent<Text>(), tip.TooltipText);
                Assert.Same(tip, BoundTooltipItem.Instance);
                tip.ShowTooltip("hint", new Vector3(100, 50, 0));
                Assert.True(tip.IsActive);
                Assert.Equal("hint", tip.TooltipText.text);
                Near(new Vector3(105, 45, 0), go.transform.position);
                tip.HideTooltip();
                Assert.False(go.activeSelf);

                var accordion = acc.AddComponent<Accordion>();
                Assert.NotNull(acc.GetComponent<VerticalLayoutGroup>());
                Assert.NotNull(acc.GetComponent<ContentSizeFitter>());
                Assert.NotNull(acc.GetComponent<ToggleGroup>());
                Assert.Equal(Accordion.Transition.Instant, accordion.transition);
                Assert.Equal(0.3f, accordion.transitionDuration);
            }
            finally { Object.DestroyImmediate(go); Object.DestroyImmediate(acc); }
        }

        /// <summary>CoroutineCore, DelayTool and KeyBoardManager: the helpers that live on their own objects.</summary>
        [Fact]
        public void HelperObjectsRunDelaysStopCoroutinesAndComeBack()
        {
            var go = new GameObject("Cores");
            int ticks = 0;
            IEnumerator Count() { while (true) { ticks++; yield return null; } }
            go.AddComponent<CoroutineCore>().StartCoroutine(Count());
            Frames(2);
            Assert.True(ticks >= 2);
            Object.Destroy(go);
            Frames(1);
            int at = ticks;
            Frames(3);
            Assert.Equal(at, ticks);

            bool made = DelayTool.instance == null;
            int fired = 0;
            DelayTool.delayFunc(0.5f, () => fired++);
            Frames(1, 0.25f);
            Assert.Equal(0, fired);
            Frames(1, 0.25f);
            Assert.Equal(1, fired);
            Frames(3, 0.25f);
            Assert.Equal(1, fired);
            if (made) Object.DestroyImmediate(DelayTool.instance.gameObject);

            var keys = KeyBoardManager.instance;
            Assert.Same(keys, KeyBoardManager.instance);
            Object.Destroy(keys.gameObject);
            Frames(1);
            var again = KeyBoardManager.instance;
            Assert.True(again && keys == null && !ReferenceEquals(again, keys));
            Assert.Same(again.gameObject, GameObject.Find("KeyBoardManager"));
        }

        [Fact]
        public void StaticHelpersColourRotateRemapAndReadThePhone()
        {
            Assert.Equal(new[] { "\n", "'#FFFF00'", "'#008800'", "'#FF0000'", "'#1E90FF'", "'#FF83FA'", "</color>" },
                new[] { "#r", "#Y", "#G", "#R", "#B", "#P", "#n" }.Select(k => ColorConst.FaceKeyValue[k]));
            Assert.Equal("<color='#FF0000'>hit</color>", ColorConst.FormateColor("hit", ColorConst.COLOR_START_PRE + ColorConst.RED + ">{0}" + ColorConst.COLOR_END));

            var v = new Vector3(1, 2, 3);
            Near(new Vector3(-1, 2, -3), TransformUtils.rotateByDir(v, Vector3.back));
            Near(v, TransformUtils.rotateByDir(v, Vector3.forward));
            Near(new Vector3(3, 2, -1), TransformUtils.rotateByDir(v, Vector3.right));
            Near(new Vector3(-1, 2, -3), TransformUtils.rotateByAngle(180, v, Vector3.up));
            Near(v, TransformUtils.rotateByAngle(0, v, Vector3.up));
            Near(new Vector3(3, 2, -1), TransformUtils.rotateByAngle(90, v, Vector3.up));

            var rect = new GameObject("Rect", typeof(RectTransform));
            var plain = new GameObject("Plain");
            Assert.Same(rect.transform, rect.transform.rectTransform());
            Assert.Null(plain.transform.rectTransform());
            Object.DestroyImmediate(rect); Object.DestroyImmediate(plain);
            Assert.Equal(50f, 5f.Remap(0, 10, 0, 100));

            var cam = new ECamera(Camera.main, true);
            Assert.Same(Camera.main, cam.camera);

            string nm = PhoneUtil.nm, ip = PhoneUtil.ip;
            int wifi = PhoneUtil.WifiStrength, state = PhoneUtil.BatteryState, battery = PhoneUtil.Battery;
            try
            {
                PhoneUtil.GetNetWorkType();
                Assert.Equal(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "WIFI"
                    : Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? "3G" : "NONE", PhoneUtil.nm);
                var bars = new Dictionary<int, int> { [-50] = 5, [-60] = 4, [-70] = 4, [-80] = 3, [-100] = 2, [-101] = 0, [-200] = 0, [10] = 0 };
                foreach (var b in bars) { PhoneUtil.WifiStrength = b.Key; Assert.True(b.Value == PhoneUtil.GetPhoneWifiValue(), "wifi " + b.Key); }
                PhoneUtil.Battery = 73;
                Assert.Equal(73f, PhoneUtil.GetBattery());
                PhoneUtil.SetBatteryState(2);
                Assert.True(PhoneUtil.IsBatteryCharge());
                PhoneUtil.SetBatteryState(1);
                Assert.False(PhoneUtil.IsBatteryCharge());
                PhoneUtil.ip = null;
                PhoneUtil.GetIPAddress();
                Assert.Equal(Network.player.ipAddress, PhoneUtil.ip);
                Assert.True(System.Net.IPAddress.TryParse(PhoneUtil.ip, out _));
            }
            finally
            {
                PhoneUtil.nm = nm; PhoneUtil.ip = ip; PhoneUtil.WifiStrength = wifi; PhoneUtil.BatteryState = state; PhoneUtil.Battery = battery;
            }
        }

        static Object LoadShipped(string url)
        {
            Object asset = null;
            bool done = false;
            AssetMgr.AddLoad<GameObject>(url, l => { asset = l.MainAsset; done = true; });
            Assert.True(Game.Until(() => done), url + " did not load");
            return asset;
        }

        /// <summary>AssetList and StartLoadView on assets of the shipped bundles, loaded through AssetMgr.</summary>
        [Fact]
        public void ShippedBundlesGiveAnAssetListAndAStartLoadView()
        {
            var shaders = ((GameObject)LoadShipped("Zero/Shader/ShaderList")).GetComponent<AssetList>().list;
            Assert.Equal(new[] { "X1/Diffuse", "UI/Default" }, shaders.Select(s => s.name));
            Assert.All(shaders, s => Assert.IsType<Shader>(s));

            var go = (GameObject)Object.Instantiate(LoadShipped("Zero/UI/Module/FirstLoad/UFirstLoadView"));
            try
            {
                var view = new StartLoadView();
                view.Init(go);
                Text progress = go.transform.Find("TextProgress").GetComponent<Text>();
                Assert.Equal("正在加载......", progress.text);
                view.UpdateDownloadSize(500, 1536);
                Assert.Equal("已下载: 500B / 1KB", progress.text);
                view.UpdateDownloadSize(1048575, 5500000);
                Assert.Equal("已下载: 1023KB / 5.24MB", progress.text);
                view.UpdateDownloadSize(0, 0);
                Assert.Equal("正在加载......", progress.text);
                view.SetVersionText("v1.2.3");
                Assert.Equal("v1.2.3", go.transform.Find("TextVersion").GetComponent<Text>().text);
                view.SetSliderText("50%");
                Assert.Equal("50%", go.transform.Find("SldLoading/Text").GetComponent<Text>().text);
                view.UpdateSlider(0.5f);
                Assert.Equal(0.5f, go.transform.Find("SldLoading").GetComponent<Slider>().value);

                var layer = GameObject.Find("URoot/Canvas/LowLayer").transform;
                go.transform.position = new Vector3(7, 8, 9);
                go.transform.localScale = new Vector3(2, 2, 2);
                view.SetParent(layer);
                Assert.Same(layer, go.transform.parent);
                Near(Vector3.zero, go.transform.localPosition);
                Near(Vector3.one, go.transform.localScale);
                view.Dispose();
                Frames(1);
                Assert.True(go == null);
            }
            finally { if (go) Object.DestroyImmediate(go); }
        }
    }
}
