/*
 * A render-side model for a weapon that hands asset loading and the spawned GameObject to a
 * WeaponCtrl created in its constructor, then looks up attachment transforms inside that instance
 * by child name. StartLoad passes ModelData to the controller; when the controller finishes it
 * calls back into OnFinishLoad, which marks the model loaded and fires a one-shot callback set by
 * SetCallBack. SetModel skips loading by handing in an existing object. The static FindMountTarget
 * methods map a GameObject named "prefix_uid" back to its WeaponModel through ModelLoadMgr.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Zero.Game.Role;
using Zero.TelnoLio.Base;

namespace Assets.Scripts.Zero.Game.Role {
	public class WeaponModel : BaseModel {
		private WeaponCtrl _modelCtrl;

		public bool IsDead;

		/// <summary>
		/// When non-null, Update moves this transform every frame to Pos raised by RealHeight.
		/// </summary>
		private Transform _height;
		/// <summary>
		/// One-shot callback: OnFinishLoad runs it once loading is done and then clears it; a later
		/// SetCallBack replaces any pending one.
		/// </summary>
		private Action _loadcallback;

		public WeaponModel(ulong uid) : base(uid, "WP", RenderType.WeaponRender) {
			_modelCtrl = new WeaponCtrl(this);
		}

		/// <summary>
		/// 模型缩放
		/// </summary>
		public float Scale {
			get { return _modelCtrl.Scale; }
			set { _modelCtrl.Scale = value; }
		}

		private float RealHeight {
			get { return Height; }
		}

		/// <summary>
		/// The controller disposes any load in progress and adopts go with Done set, so
		/// OnFinishLoad completes immediately.
		/// </summary>
		public void SetModel(GameObject go) {
			_modelCtrl.SetModel(go);
			OnFinishLoad();
		}

		/// <summary>
		/// 获取角色模型
		/// </summary>
		/// <returns>角色模型</returns>
		public GameObject GetModel() {
			return _modelCtrl.GetModel();
		}

		/// <summary>
		/// 获取模型底下的挂点 
		/// </summary>
		/// <returns></returns>
		public override Transform GetMount(int mount_type) {
			Transform mount = null;
			switch (mount_type) {
				case 0:
					mount = gameObject.transform;
					break;
				case 1:
					mount = GetMount("head");
					// GetMount(string) returns the root when no child matches, so equality here
					// means "not found". Once loaded, a marker is created under the model so later
					// calls find it by name; with Height 2 it sits 2 units above the root.
					if (mount == gameObject.transform) {
						if (_modelCtrl.Done) {
							GameObject h = new GameObject("head");
							h.transform.SetParent(_modelCtrl.GetModel().transform);
							h.transform.position = gameObject.transform.position + Vector3.up * Height;
							mount = h.transform;
						}
					}
					break;
				case 2:
					mount = GetMount("body 1");
					if (mount == gameObject.transform) {
						if (_modelCtrl.Done) {
							GameObject b = new GameObject("body 1");
							b.transform.SetParent(_modelCtrl.GetModel().transform);
							// Body marker sits at half height: Height 2 puts it 1 unit above the
							// root. Cases 3 and 4 create no fallback.
							b.transform.position = gameObject.transform.position + Vector3.up * Height / 2;
							mount = b.transform;
						}
					}
					break;
				case 3:
					mount = GetMount("Lhand");
					break;
				case 4:
					mount = GetMount("Rhand");
					break;
				default:
					mount = gameObject.transform;
					break;
			}
			return mount;
		}

		/// <summary>
		/// 获取目标名为name的挂点 
		/// </summary>
		/// <returns></returns>
		public override Transform GetMount(string name) {
			if (gameObject == null) {
				return null;
			}
			if (_modelCtrl.GetModel() == null) {
				return gameObject.transform;
			}
			Transform[] ts = _modelCtrl.GetModel().GetComponentsInChildren<Transform>(true);
			foreach (var child in ts) {
				if (child.gameObject.name == name) {
					child.localScale = Vector3.one;
					return child;
				}
			}
			return gameObject.transform;
		}

		/// <summary>
		/// 获取目标名为name的组件
		/// </summary>
		/// <param name="name"></param>
		/// <param name="componentTypeName"></param>
		/// <returns></returns>
		public override Component GetChildren(string name, string componentTypeName) {
			if (gameObject == null) {
				return null;
			}
			if (_modelCtrl.GetModel() == null) {
				return gameObject.GetComponent(componentTypeName);
			} else {
				Transform[] ts = _modelCtrl.GetModel().GetComponentsInChildren<Transform>(true);
				foreach (var child in ts) {
					if (child.gameObject.name == name) {
						child.localScale = Vector3.one;
						return child.gameObject.GetComponent(componentTypeName);
					}
				}
				return gameObject.GetComponent(componentTypeName);
			}
		}


		/// <summary>
		/// 寻找挂点,可能跨动画物体
		/// </summary>
		/// <param name="go"></param>
		/// <param name="mount_type"></param>
		/// <returns></returns>
		public static Transform FindMountTarget(GameObject go, int mount_type) {
			ulong uid;
			int splitIndex = go.name.IndexOf('_');
			if (splitIndex >= 0 && ulong.TryParse(go.name.Substring(splitIndex + 1), out uid)) {
				var model = ModelLoadMgr.Instance.GetRender(uid) as WeaponModel;
				if (model != null) {
					return model.GetMount(mount_type);
				}
			}

			return go.transform;
		}

		/// <summary>
		/// 寻找挂点,可能跨动画物体
		/// </summary>
		/// <param name="go"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static Transform FindMountTarget(GameObject go, string name) {
			Transform target = null;
			ulong uid;
			int splitIndex = go.name.IndexOf('_');
			if (splitIndex >= 0 && ulong.TryParse(go.name.Substring(splitIndex + 1), out uid)) {
				var model = ModelLoadMgr.Instance.GetRender(uid) as WeaponModel;
				if (model != null) {
					target = model.GetMount(name);
				} else {
					return null;
				}
				return target;
			}

			target = go.transform;
			return target;
		}

		public override void Update(float elapsedTime) {
			base.Update(elapsedTime);
			//非渲染上下文环境更新
			if (_modelCtrl != null) {
				_modelCtrl.Update(elapsedTime);
			}

			if (_height != null) {
				_height.position = Pos + Vector3.up * RealHeight;
			}
		}

		/// <summary>
		/// 释放
		/// </summary>
		public override void Dispose() {
			// The controller cancels pending loads and destroys its instances before the root
			// object is destroyed.
			_modelCtrl.Dispose();
			_modelCtrl = null;

			if (gameObject != null) {
				UnityEngine.Object.DestroyImmediate(gameObject);
			}

			isDispose = true;
		}


		/// <summary>
		/// Called from SetModel and from the controller at load completion and on every Scale
		/// change; it does nothing until the controller reports Done.
		/// </summary>
		public override void OnFinishLoad() {
			if (_modelCtrl.Done == false) {
				return;
			}

			Quaternion rotation = _modelCtrl.GetModel().transform.rotation;
			_modelCtrl.GetModel().transform.rotation = Quaternion.identity;
			_modelCtrl.GetModel().transform.rotation = rotation;
			base.OnFinishLoad();

			_isLoad = true;

			// Later calls, such as those from Scale changes, find the callback already cleared.
			if (_loadcallback != null) {
				_loadcallback();
				_loadcallback = null;
			}
		}

		public void SetCallBack(Action callback) {
			_loadcallback = callback;
		}
		
		public override void StartLoad(ModelData modelData, bool reload = false) {
			isDispose = false;
			// A null modelData keeps the previous data and starts nothing.
			if (modelData != null) {
				_rd = modelData;
				_modelCtrl.StartLoad(modelData);
			}
			// Only ReLoad passes true, so a fresh load resets the retry count while retries keep
			// it.
			if (reload == false) {
				ReloadTimes = 0;
			}
		}

		public override void ReLoad(int loadtime = 0) {
			// Caps retries: with loadtime 2, ReloadTimes goes 0→1→2→3 over three reloads, and the
			// fourth call returns.
			if (ReloadTimes > loadtime) {
				return;
			}
			ReloadTimes++;
			StartLoad(_rd, true);
		}

		/// <summary>
		/// The controller calls this with true when configuration is missing or an asset fails to
		/// load; false only cancels requests in flight.
		/// </summary>
		public override void LogicStay(bool tell = true) {
			if (tell) {
				ModelLoadMgr.Instance.LoadError(this);
			} else {
				_modelCtrl.Cancel();
			}
		}

		/// <summary>
		/// 激活与否
		/// </summary>
		/// <param name="active"></param>
		public void SetActive(bool active) {
			gameObject.SetActive(active);
		}

		/// <summary>
		/// DOTween 移动模型
		/// </summary>
		/// <param name="targetPos"></param>
		/// <param name="times"></param>
		public void DoMove(Vector3 targetPos, float times) {
			oneGameObject.transform.DOMove(targetPos, times);
		}

		/// <summary>
		/// 移动模型
		/// </summary>
		/// <param name="targetPos"></param>
		public void Translate(Vector3 targetPos) {
			// targetPos is a world-space offset added to the position, not a destination.
			oneGameObject.transform.Translate(targetPos, Space.World);
		}

		/// <summary>
		/// Turns the root so its forward axis points at the world position targetPos.
		/// </summary>
		public void LookAt(Vector3 targetPos) {
			oneGameObject.transform.LookAt(targetPos);
		}
	}
}
