/*
 * Checks, inside the one running game shared by the "game" collection, that effects, maps, UI
 * model cameras and sprite atlases load, call back, pool and release as their Lua and C# callers
 * expect. Each test starts loads through Game.Lua or a manager, uses Game.Until to step frames
 * until the asynchronous loads land, and uses Engine.Step where a destroyed object must read as
 * gone before it is checked. The helpers wrap the Lua test modules: Calls reads a per-key counter
 * that the map test uses as a callback count, Do forwards an operation to a manager by name, and
 * Role builds the model description the camera tests load. Tests remove what they make because
 * game state carries over into the next test.
 */
using System;
using System.Linq;
using Assets.Scripts.Zero.Game.Role;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zero.Game.Effect;
using Zero.Game.Map;
using Zero.UI;
using Object = UnityEngine.Object;

namespace Zero.Tests
{
    // Jobs 9, 10, 12 and 13: effects, maps, UI model cameras and sprites in the running game.
    [Collection("game")]
    public class SceneAssetTests
    {
        const string Effect = "Zero/Effect/Eff_Hit";
        /// <summary>
        /// Looked up by name on each use; the camera checks compare both a culling mask bit and
        /// object layers against it.
        /// </summary>
        static int UIModel => LayerMask.NameToLayer("UIModel");
        /// <summary>
        /// Convert.ToInt32 takes any boxed IConvertible number, so a Lua result of 2.0 as a double
        /// still compares equal to 2.
        /// </summary>
        static int Calls(string key) => Convert.ToInt32(Game.Lua("TestScene.Calls", key)[0]);
        /// <summary>
        /// item defaults to null for operations on the whole manager, such as Init and destroy.
        /// </summary>
        static object[] Do(string mgr, string op, object item = null) => Game.Lua("TestScene.Do", mgr, op, item);
        /// <summary>
        /// done may be null when a test does not wait; it receives the uid the model was first
        /// created with, which for a reused model is its old uid (9102 in the pool test, though
        /// 9104 is passed).
        /// </summary>
        static ModelData Role(Action<ulong> done) =>
            new ModelData { ModelPath = "Zero/Model/Role/RoleA", UIPath = "Zero/UI/Model/ModelUI", ModelCallBack = done };
        static Image NewImage() => new GameObject("img").AddComponent<Image>();

        // Job 9: from Lua an effect lands under Effect_uid at the offset; a cancelled or missing one gets nothing; Dispose drops it with its holder.
        [Fact]
        public void EffectLandsUnderItsHolderAtTheOffset()
        {
            // Uid 901 names the holder Effect_901, and the offset 1,2,3 is expected as the world
            // position of the loaded child.
            var a = (EffectItem)Game.Lua("TestScene.LoadEffect", 901, Effect, 1, 2, 3)[0];
            var b = (EffectItem)Game.Lua("TestScene.LoadEffect", 902, Effect, 0, 0, 0)[0];
            // A path with no asset still returns a holder, but nothing is ever placed under it.
            var c = (EffectItem)Game.Lua("TestScene.LoadEffect", 903, "Zero/Effect/NoSuch", 0, 0, 0)[0];
            // Cancelled before any frame runs, so its load must never attach a child.
            Do("Effect", "CancelLoad", b);
            Assert.True(Game.Until(() => a.gameObject.transform.childCount == 1));
            Assert.Same(a.gameObject, GameObject.Find("Effect_901"));
            Assert.Equal(new Vector3(1, 2, 3), a.gameObject.transform.GetChild(0).position);
            // One more frame gives b and c at least the time a had, so a zero count is not just a
            // load still pending.
            Engine.Step();
            Assert.Equal(0, b.gameObject.transform.childCount + c.gameObject.transform.childCount);
            Do("Effect", "Dispose", a);
            Do("Effect", "Dispose", c);
            // Checked with no frame step, so the holders must already read as destroyed when
            // Dispose returns.
            Assert.True(a.gameObject == null && c.gameObject == null && GameObject.Find("Effect_901") == null);
            // b was only cancelled, not disposed, so its holder is removed here.
            Object.Destroy(b.gameObject);
        }

        // Job 10: maps from Lua load with static flags and call back (a missing one too); ReLoad, CancelLoad, Dispose.
        [Fact]
        public void MapsLoadWithStaticFlagsAndCallBack()
        {
            // Map01 is the map with FBX and Colider children; each second argument is the key its
            // callback count is read back under.
            var split = (MapItem)Game.Lua("TestScene.LoadMap", "Zero/Map/Map01", "m1")[0];
            var plain = (MapItem)Game.Lua("TestScene.LoadMap", "Zero/Map/Map02", "m2")[0];
            // Same path as plain; cancelling it must stop its callback while plain's still fires.
            var cancelled = (MapItem)Game.Lua("TestScene.LoadMap", "Zero/Map/Map02", "m3")[0];
            var missing = (MapItem)Game.Lua("TestScene.LoadMap", "Zero/Map/NoSuch", "m4")[0];
            Do("Map", "CancelLoad", cancelled);
            // Every load that was not cancelled calls back once, the missing one included.
            Assert.True(Game.Until(() => Calls("m1") == 1 && Calls("m2") == 1 && Calls("m4") == 1));
            // A missing map calls back but stays not Done and has no object.
            Assert.True(!missing.Done && missing.gameObject == null);
            // Kept in a local so the root can still be checked after Dispose clears split's own
            // state.
            GameObject map = split.gameObject;
            // With FBX and Colider children present, the static flag goes on those children and
            // the root stays non-static; a map without them (plain) gets it on its root.
            Assert.True(split.Done && map.transform.Find("FBX").gameObject.isStatic && map.transform.Find("Colider").gameObject.isStatic);
            Assert.False(map.isStatic);
            Assert.True(plain.gameObject.isStatic);
            // ReLoad calls back a second time and instantiates again without removing the first
            // instance, so two Map02 clones exist and the leftover is destroyed at the end.
            Do("Map", "ReLoad", plain);
            Assert.True(Game.Until(() => Calls("m2") == 2));
            Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Map02(Clone)"));
            // The cancelled load still has no callback and no object after all the frames stepped
            // above.
            Assert.Equal(0, Calls("m3"));
            Assert.Null(cancelled.gameObject);
            Do("Map", "Dispose", split);
            Do("Map", "Dispose", plain);
            Engine.Step();
            // Dispose destroys the root and also resets Done and mapPath.
            Assert.True(map == null && !split.Done && split.mapPath == null);
            Object.Destroy(GameObject.Find("Map02(Clone)"));
        }

        // Job 12: a camera from Lua renders the UIModel layer to its texture, with its model (made from Lua) on that layer; pooled on release.
        [Fact]
        public void UiModelCameraRendersItsModelToARawImage()
        {
            // Init comes first in each camera test and destroy last, so no camera outlives the
            // test.
            Do("Tex", "Init");
            var cam = (UTextureCamera)Do("Tex", "getUTextureCamera")[0];
            Camera c = cam.getCamera();
            Assert.Same(cam.cameraTexture, c.targetTexture);
            // Only the UIModel bit is set, for instance layer 8 gives 1 << 8 = 256.
            Assert.Equal(1 << UIModel, c.cullingMask);
            Assert.Equal(UIModel, cam.cameraObj.layer);
            ulong loaded = 0;
            // The model is made from Lua on this camera with uid 9101; the callback records the
            // uid it reports.
            var model = (BaseModel)Game.Lua("TestModel.Do", cam, "createModel", Role(uid => loaded = uid), 9101, RenderType.RoleRender)[0];
            Assert.True(Game.Until(() => loaded == 9101));
            // The model shares the camera object's parent.
            Assert.Same(cam.cameraObj.transform.parent, model.gameObject.transform.parent);
            // true includes inactive children, so every transform in the model must be on the
            // UIModel layer.
            Assert.All(model.gameObject.GetComponentsInChildren<Transform>(true), t => Assert.Equal(UIModel, t.gameObject.layer));
            var raw = new GameObject("raw").AddComponent<RawImage>();
            Game.Lua("TestModel.Do", cam, "setTexture", raw);
            Assert.Same(cam.cameraTexture, raw.texture);
            // Release reports true and keeps the camera pooled but inactive; the next get hands
            // back the same instance, active again.
            Assert.True((bool)Do("Tex", "destroyCamera", cam)[0]);
            Assert.Equal(false, Game.Lua("TestModel.Do", cam, "IsActive")[0]);
            Assert.Same(cam, Do("Tex", "getUTextureCamera")[0]);
            Assert.Equal(true, Game.Lua("TestModel.Do", cam, "IsActive")[0]);
            Do("Tex", "destroyCamera", cam);
            // Releasing it again and then destroy tears down the pool: after a frame the camera
            // object, its model and the model's render entry are all gone.
            Do("Tex", "destroy");
            Engine.Step();
            Assert.True(cam.cameraObj == null && model.gameObject == null && ModelLoadMgr.Instance.GetRender(9101) == null);
            Object.Destroy(raw.gameObject);
        }

        // Job 12 rules: six released cameras pooled, the seventh destroyed with its model; a reused camera reloads its model; SetMode;
        // a destroyed camera's texture goes back to the engine.
        [Fact]
        public void CameraPoolKeepsSixAndSetModeSizesNewTextures()
        {
            Do("Tex", "Init");
            // Set before any camera is taken, so all seven new textures are made 512 wide.
            Game.Lua("TestScene.SetMode", UTextureCamera.UITC_MODE.UM_HD);
            // Seven cameras are taken at once, one more than the pool keeps.
            var cams = Enumerable.Range(0, 7).Select(_ => (UTextureCamera)Do("Tex", "getUTextureCamera")[0]).ToList();
            Assert.All(cams, cam => Assert.Equal(512, cam.cameraTexture.width));
            // cams[5] keeps its model with uid 9102, and cams[6] gets uid 9103.
            BaseModel kept = cams[5].createModel(Role(null), 9102, RenderType.RoleRender);
            cams[6].createModel(Role(null), 9103, RenderType.RoleRender);
            // Released in order, the first six fill the pool and stay inactive, and the seventh is
            // destroyed with its model, so render entry 9103 is gone.
            foreach (var cam in cams) Do("Tex", "destroyCamera", cam);
            Engine.Step();
            Assert.All(cams.Take(6), cam => Assert.True(cam.cameraObj != null && !cam.IsActive()));
            Assert.True(cams[6].cameraObj == null && ModelLoadMgr.Instance.GetRender(9103) == null);
            var again = (UTextureCamera)Do("Tex", "getUTextureCamera")[0];
            ulong loaded = 0;
            // The next get is expected to return the camera holding 9102; createModel on it hands
            // back that existing model instead of a new one and reloads it.
            Assert.Same(kept, again.createModel(Role(uid => loaded = uid), 9104, RenderType.RoleRender));
            Assert.True(Game.Until(() => loaded == 9102));
            // Mode back to normal; destroy empties the pool first, so the next camera is made anew
            // with a 256 wide texture.
            Game.Lua("TestScene.SetMode", 0); // UM_NM
            Do("Tex", "destroyCamera", again);
            Do("Tex", "destroy");
            var fresh = (UTextureCamera)Do("Tex", "getUTextureCamera")[0];
            Assert.Equal(256, fresh.cameraTexture.width);
            Do("Tex", "destroyCamera", fresh);
            Do("Tex", "destroy");
            var next = (UTextureCamera)Do("Tex", "getUTextureCamera")[0];
            Assert.Same(fresh.cameraTexture, next.cameraTexture); // released by destroy, so taken again
            Do("Tex", "destroyCamera", next);
            Do("Tex", "destroy");
        }

        // Job 13: sprites of a loaded atlas; for one not yet loaded the default sprite, then its own when it lands; SetImageShader.
        [Fact]
        public void SpritesComeFromLoadedAtlasesOrLandLater()
        {
            var sprites = USpriteMgr.Instance;
            // Each atlas has its own material, named after the atlas with _mat added.
            Material common = sprites.GetMat("Global_Common");
            Assert.Equal("Global_Common_mat", common.name);
            Image now = NewImage(), first = NewImage(), second = NewImage();
            // Global_Common is already loaded, so the sprite and the atlas material are set at
            // once and no default sprite is needed.
            sprites.SetImageSprite("Global_Common", "Common_Btn", now, null, null);
            Assert.Same(sprites.GetSprite("Global_Common", "Common_Btn"), now.sprite);
            Assert.Same(common, now.material);
            // Global_Item is not loaded yet, so the default Common_Bg from Global_Common shows,
            // with that atlas's material, until the atlas lands.
            sprites.SetImageSprite("Global_Item", "Item_1", first, "Global_Common", "Common_Bg");
            sprites.SetImageSprite("Global_Item", "Item_2", second, "Global_Common", "Common_Bg");
            Assert.Equal("Common_Bg", first.sprite.name);
            Assert.Same(common, first.material);
            Assert.True(Game.Until(() => first.sprite.name == "Item_1"));
            Assert.Equal("Item_2", second.sprite.name);
            // Once the atlas has landed, the image also switches to that atlas's own material.
            Assert.Equal("Global_Item_mat", second.material.name);
            // Afterwards the image no longer uses the shared common material but one carrying the
            // named shader.
            sprites.SetImageShader(now, "UI/Default");
            Assert.True(now.material != common && now.material.shader.name == "UI/Default");
            foreach (var img in new[] { now, first, second }) Object.Destroy(img.gameObject);
        }

        // Job 13 error paths: unknown atlas or sprite names, an atlas that fails to load (and is tried again), an unknown shader.
        [Fact]
        public void MissingAtlasSpriteOrShaderLeavesTheImage()
        {
            var sprites = USpriteMgr.Instance;
            // Unknown atlas names give null rather than an exception, for both sprite and
            // material.
            Assert.True(sprites.GetSprite("NoSuch", "Common_Bg") == null && sprites.GetMat("NoSuch") == null);
            Image img = NewImage();
            // Only log lines written after this mark are searched.
            int mark = Game.Mark();
            // The failure is logged with the atlas name, and after an extra frame the image still
            // shows the default sprite.
            sprites.SetImageSprite("NoSuch", "x", img, "Global_Common", "Common_Bg");
            Assert.True(Game.Until(() => Game.Logged("NoSuch", mark)));
            Engine.Step();
            Assert.Equal("Common_Bg", img.sprite.name);
            Image again = NewImage(); // the failed atlas was not cached: the default shows and it loads again
            sprites.SetImageSprite("NoSuch", "x", again, "Global_Common", "Common_Bg");
            Assert.Equal("Common_Bg", again.sprite.name);
            var dict = new Zero.TelnoLio.Game.AssetLoadDict(); // a Load from its own callback (a retry) calls back in turn
            var results = new System.Collections.Generic.List<bool>();
            // The retry is started from inside the failure callback; results must read false then
            // true, so the nested load completes and reports back.
            dict.Load("Zero/UI/Atlas/NoSuch", (ok, p) => { results.Add(ok); if (!ok) dict.Load("Zero/UI/Atlas/Global_Item", (ok2, p2) => results.Add(ok2)); });
            Assert.True(Game.Until(() => results.Count == 2));
            Assert.Equal(new[] { false, true }, results);
            // The dictionary now holds the retried atlas's sprites by name.
            Assert.NotNull(dict.GetAsset<Sprite>("Item_1"));
            // Recorded so the two failing calls below can be shown to leave the material alone.
            Material mat = img.material;
            // An unknown sprite in a loaded atlas keeps the old sprite and logs the sprite name,
            // and an unknown shader keeps the old material.
            sprites.SetImageSprite("Global_Common", "NoSprite", img, null, null);
            sprites.SetImageShader(img, "NoShader");
            Assert.True(img.sprite.name == "Common_Bg" && img.material == mat && Game.Logged("NoSprite", mark));
            Object.Destroy(img.gameObject);
            Object.Destroy(again.gameObject);
        }
    }
}
