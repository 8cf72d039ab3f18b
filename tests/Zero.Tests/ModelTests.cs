/*
 * Loads role and weapon models through the Lua-side model manager, reached as Mgr in the TestModel
 * table, and checks the C# objects, scene paths and counts it produces. Load adds a model from Lua
 * and waits for its loaded log line. Do calls a method by name on a model, on Mgr or on a model
 * class, and Counts reads the per-type and total counts for comparison with the starting numbers.
 * Each test removes the models it added, so the counts stay unchanged for the next one.
 */
using System.Linq;
using Assets.Scripts.Zero.Game.Role;
using UnityEngine;
using Xunit;
using Zero.UI;

namespace Zero.Tests
{
    [Collection("game")]
    public class ModelTests
    {
        const string Role = "Zero/Model/Role/RoleA", Weapon = "Zero/Model/Weapon/WeaponA", UI = "Zero/UI/Model/ModelUI";

        /// <summary>
        /// Returns the first value the Lua call gives, or null when it gives none.
        /// </summary>
        static object Do(object obj, string name, params object[] args) =>
            Game.Lua("TestModel.Do", new[] { obj, name }.Concat(args).ToArray()).FirstOrDefault();

        /// <summary>
        /// A model counts as loaded once its callback has logged its uid after mark.
        /// </summary>
        static bool Loaded(ulong uid, int mark) => Game.Logged("TestModel.loaded " + uid, mark);

        /// <summary>
        /// Add returns the model at once, before it has loaded. The test fails if the callback does
        /// not come within Game.Until's limit.
        /// </summary>
        static T Load<T>(string kind, ulong uid, string path, string ui = UI) where T : BaseModel
        {
            int mark = Game.Mark();
            var model = (T)Game.Lua("TestModel.Add", kind, uid, path, ui)[0];
            Assert.True(Game.Until(() => Loaded(uid, mark)), "no callback for " + uid);
            return model;
        }

        /// <summary>
        /// Gives the role count, the weapon count, then the total over all types.
        /// </summary>
        static int[] Counts() => new[] { "RoleRender", "WeaponRender" }.Select(k => System.Convert.ToInt32(Do("Mgr", "GetCount", k))).Append(System.Convert.ToInt32(Do("Mgr", "GetCount"))).ToArray();

        // Job 8: from Lua a role and a weapon load under _Shelter_ with their UI and call back once with their uid.
        [Fact]
        public void LuaLoadsARoleAndAWeapon()
        {
            int mark = Game.Mark();
            var role = Load<RoleModel>("RoleRender", 801, Role);
            var weapon = Load<WeaponModel>("WeaponRender", 802, Weapon);
            // Roles go under RR and weapons under WP followed by the uid, each with its model and
            // UI under One.
            Assert.True(GameObject.Find("_Shelter_/RR801/One/RoleA(Clone)/ModelUI(Clone)") && GameObject.Find("_Shelter_/WP802/One/WeaponA(Clone)/ModelUI(Clone)"));
            // ModelScale leaves 1 some time after loading, so it is polled.
            Assert.True(Game.Until(() => role.ModelScale != 1f));
            // The callback for 801 must be logged exactly once.
            Assert.Single(Game.LogSince(mark), l => l.Contains("TestModel.loaded 801"));
            Assert.Same(weapon, Do("Mgr", "GetRender", 802));
            Assert.True((bool)Do("Mgr", "RemoveRender", role) && (bool)Do("Mgr", "RemoveRender", weapon));
        }

        // ModelLoadMgr: counts per type, removal, clearing keeps a UTextureCamera's model, Reload limits, LoadRender, uid 0.
        [Fact]
        public void ModelsAreCountedClearedReloadedAndRemoved()
        {
            var before = Counts();
            var role = Load<RoleModel>("RoleRender", 811, Role);
            var weapon = Load<WeaponModel>("WeaponRender", 812, Weapon);
            UTextureMgr.Instance.Init();
            var cam = UTextureMgr.Instance.getUTextureCamera();
            var kept = cam.createModel(null, 813, RenderType.RoleRender);
            // The camera's model is a role too: roles +2, weapons +1, total +3.
            Assert.Equal(new[] { before[0] + 2, before[1] + 1, before[2] + 3 }, Counts());
            // Removing by the wrong type fails, since 811 is a role, not a weapon.
            Assert.False((bool)Do("Mgr", "RemoveRender", "WeaponRender", 811));

            // Clearing roles disposes 811 but keeps the UTextureCamera's model 813, so the role
            // and total counts each fall by one.
            Assert.True((bool)Do("Mgr", "ClearRenderByType", "RoleRender"));
            Assert.True(role.isDispose && !kept.isDispose && !weapon.isDispose);
            Assert.Same(kept, Do("Mgr", "GetRender", 813));
            Assert.Equal(new[] { before[0] + 1, before[1] + 1, before[2] + 2 }, Counts());

            int mark = Game.Mark();
            // The first Reload returns the model and loads it again. A second Reload gives no
            // callback, and both models stay at one reload.
            Assert.Same(weapon, Do("Mgr", "Reload", 812, 0));
            Assert.True(Game.Until(() => Loaded(812, mark)));
            mark = Game.Mark();
            Do("Mgr", "Reload", 812, 0);
            Assert.False(Game.Until(() => Loaded(812, mark), 1));
            Do("Mgr", "Reload", 813, 0);
            Do("Mgr", "Reload", 813, 0);
            Assert.Equal((1, 1), (weapon.ReloadTimes, kept.ReloadTimes));

            // LoadRender on a uid with no model gives null. On 812 it loads the role asset into
            // the weapon's holder.
            Assert.Null(Do("Mgr", "LoadRender", 899, Game.Lua("TestModel.Data", Role, UI)[0]));
            Assert.Same(weapon, Do("Mgr", "LoadRender", 812, Game.Lua("TestModel.Data", Role, UI)[0]));
            Assert.True(Game.Until(() => Loaded(812, mark)));
            Assert.NotNull(GameObject.Find("_Shelter_/WP812/One/RoleA(Clone)"));
            Assert.True((bool)Do("Mgr", "RemoveRender", "WeaponRender", 812));
            UTextureMgr.Instance.destroyCamera(cam);
            UTextureMgr.Instance.destroy();

            // Uid 0 is usable: it loads, is removed and then cannot be found.
            var zero = Load<RoleModel>("RoleRender", 0, Role);
            Assert.Equal(RenderType.RoleRender, zero.RenderType);
            Assert.True((bool)Do("Mgr", "RemoveRender", zero));
            Assert.Null(Do("Mgr", "GetRender", 0));
            // The counts are back where they started, so nothing this test made is left.
            Assert.Equal(before, Counts());
        }

        // Mounts by number and name (a missing point made once), FindMountTarget by x_uid, setters and moves.
        [Fact]
        public void ModelMountsAndMoves()
        {
            var role = Load<RoleModel>("RoleRender", 821, Role);
            var weapon = Load<WeaponModel>("WeaponRender", 822, Weapon);
            // root is the role's holder, model the loaded RoleA instance under One, and wroot the
            // weapon's holder.
            Transform root = role.gameObject.transform, model = root.Find("One/RoleA(Clone)"), wroot = weapon.gameObject.transform;
            Transform Mount(object m, object key) => (Transform)Do(m, "GetMount", key);
            // Mount 0 is the holder and 1 the head bone. Mount 2 is made once as "body 1", one
            // unit above the holder, and found again afterwards.
            Assert.Same(root, Mount(role, 0));
            Assert.Same(model.Find("head"), Mount(role, 1));
            var body1 = Mount(role, 2);
            Assert.Equal(("body 1", 1f), (body1.name, body1.position.y - root.position.y));
            Assert.Same(body1, Mount(role, 2));
            // Mounts 3 and 4 are the hands, a bone name also works as a key, and 7 gives the
            // holder.
            Assert.Equal(new[] { model.Find("Lhand"), model.Find("Rhand"), model.Find("Rhand"), root },
                new[] { Mount(role, 3), Mount(role, 4), Mount(role, "Rhand"), Mount(role, 7) });
            // On a weapon, mount 1 sits two units above the holder and mount 3 is the holder.
            Assert.Equal(2f, Mount(weapon, 1).position.y - wroot.position.y);
            Assert.Same(wroot, Mount(weapon, 3));
            // FindMountTarget reads the uid from an object named x_ followed by it, so x_821 finds
            // the role and x_822 the weapon.
            var tag = new GameObject("x_821");
            Assert.Same(model.Find("Lhand"), Do("RoleModel", "FindMountTarget", tag, 3));
            Assert.Same(model.Find("head"), Do("RoleModel", "FindMountTarget", tag, "head"));
            tag.name = "x_822";
            Assert.Same(wroot, Do("WeaponModel", "FindMountTarget", tag, 0));

            var body = model.Find("body").GetComponent<Renderer>();
            Assert.Same(body, Do(role, "GetChildren", "body", "SkinnedMeshRenderer"));
            // SetTexture writes its number to the body material's _FaceIdx.
            Do(role, "SetTexture", 3);
            Assert.Equal(3, body.material.GetInt("_FaceIdx"));
            int mark = Game.Mark();
            // The callback OnLoad sets must have logged the role's uid by the time the scale has
            // been set.
            Game.Lua("TestModel.OnLoad", role);
            Game.Lua("TestModel.Set", role, "Scale", 2);
            Assert.Equal(Vector3.one * 2, model.localScale);
            Assert.True(Game.Logged("TestModel.callback 821", mark));

            // Hiding scales the One object to zero rather than deactivating it.
            Game.Lua("TestModel.Set", role, "Visible", false);
            Assert.Equal(Vector3.zero, role.oneGameObject.transform.localScale);
            // The layer reaches the model's child objects, such as the body.
            Game.Lua("TestModel.Set", role, "Layer", LayerMask.NameToLayer("UIModel"));
            Assert.Equal(LayerMask.NameToLayer("UIModel"), body.gameObject.layer);
            Game.Lua("TestModel.Set", role, "Pos", new Vector3(1, 2, 3));
            // A new model's rotation comes back as the identity quaternion, with x, y, z and w of
            // 0, 0, 0 and 1.
            Assert.Equal(new object[] { 0.0, 0.0, 0.0, 1.0 }, Game.Lua("TestModel.Rtt", role)); // a new model is unturned
            Game.Lua("TestModel.Set", role, "Rtt", Quaternion.Euler(0, 90, 0));
            Assert.Equal((new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0)), (root.position, root.rotation));
            // SetActive acts on the holder object.
            Do(role, "SetActive", false);
            Assert.False(role.gameObject.activeSelf);
            // The moves run over 0.1 seconds, so the test polls until the tag reaches y 5 and the
            // weapon reaches (1, 0, 0).
            Do(role, "MoveUp", tag, 0.5);
            Do(role, "DoMove", tag, new Vector3(0, 5, 0), 0.1);
            Do(weapon, "DoMove", new Vector3(1, 0, 0), 0.1);
            Assert.True(Game.Until(() => tag.transform.position.y == 5 && weapon.oneGameObject.transform.position == new Vector3(1, 0, 0)));
            // Translate adds to the position: (1, 0, 0) + (0, 1, 0) = (1, 1, 0).
            Do(weapon, "Translate", new Vector3(0, 1, 0));
            Assert.Equal(new Vector3(1, 1, 0), weapon.oneGameObject.transform.position);
            // Looking from (1, 1, 0) at (6, 1, 0) turns forward to +x.
            Do(weapon, "LookAt", new Vector3(6, 1, 0));
            Assert.True(Vector3.Distance(Vector3.right, weapon.oneGameObject.transform.forward) < 1e-4f);

            var other = Object.Instantiate(model.gameObject);
            // SetModel destroys the old model and parents the new one under One; mounts are then
            // looked up in the new one.
            Do(role, "SetModel", other);
            Assert.True(model == null && other.transform.parent == role.oneGameObject.transform);
            Assert.Same(other.transform.Find("Lhand"), Mount(role, 3));
            Object.Destroy(tag);
            Do("Mgr", "RemoveRender", role);
            Do("Mgr", "RemoveRender", weapon);
        }

        // A ModelData without a UI path or with a missing bundle stays without callback; LoadRender then loads it.
        [Fact]
        public void ModelsWithMissingPathsStay()
        {
            int mark = Game.Mark();
            // With no UI path, the manager logs its message and does not load the model.
            var noUi = (RoleModel)Game.Lua("TestModel.Add", "RoleRender", 831, Role, null)[0];
            Assert.True(Game.Logged("Model配置信息不足", mark));
            // A bundle that does not exist leads to a logged load failure.
            var missing = (WeaponModel)Game.Lua("TestModel.Add", "WeaponRender", 832, "Zero/Model/Weapon/None", UI)[0];
            Assert.True(Game.Until(() => Game.Logged("Model失败", mark)));
            // Neither model calls back within the limit, and neither holder has a child.
            Assert.False(Game.Until(() => Loaded(831, mark) || Loaded(832, mark), 1));
            Assert.True(!noUi._isLoad && !missing._isLoad && noUi.oneGameObject.transform.childCount + missing.oneGameObject.transform.childCount == 0);
            // Passing valid paths through LoadRender loads the missing model and calls back.
            Do("Mgr", "LoadRender", missing, Game.Lua("TestModel.Data", Weapon, UI)[0]);
            Assert.True(Game.Until(() => Loaded(832, mark)));
            Do("Mgr", "RemoveRender", noUi);
            Do("Mgr", "RemoveRender", missing);
        }
    }
}
