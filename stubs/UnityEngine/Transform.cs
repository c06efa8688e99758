// Stand-in for the Unity engine's Transform (engine stand-in; not the real engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Pose relative to the parent; the world pose composes the parents' position, rotation and scale.
	public class Transform : Component, IEnumerable
	{
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTrans;
		readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position {
			get { return parentTrans == null ? localPos : parentTrans.TransformPoint(localPos); }
			set { localPos = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTrans == null ? localRot : parentTrans.rotation * localRot; }
			set { localRot = parentTrans == null ? value : Quaternion.Inverse(parentTrans.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTrans == null ? localScl : Vector3.Scale(parentTrans.lossyScale, localScl); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		// Setting the parent keeps the world pose.
		public Transform parent {
			get { return parentTrans; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentTrans)
				return;
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scl = lossyScale;
			if (parentTrans != null)
				parentTrans.children.Remove(this);
			parentTrans = p;
			if (p != null)
				p.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScl = p == null ? scl : Div(scl, p.lossyScale);
			}
			Engine.ActiveChanged(gameObject, wasActive);
		}

		// Unlinks without keeping the pose or calling lifecycle methods (destroy, copies).
		internal void SetParentRaw(Transform p)
		{
			if (parentTrans != null)
				parentTrans.children.Remove(this);
			parentTrans = p;
			if (p != null)
				p.children.Add(this);
		}

		public Transform root {
			get { return parentTrans == null ? this : parentTrans.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// A direct child by name, or null (Unity 4 name).
		public Transform FindChild(string name)
		{
			return Find(name);
		}

		/// <summary>
		/// Matches only direct children with exactly that name. Unity's Transform.Find also accepts
		/// a slash-separated path through grandchildren. FindChild calls this method, so it behaves
		/// the same way.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform t in children)
				if (t.name == name)
					return t;
			return null;
		}

		public void DetachChildren()
		{
			foreach (Transform t in children.ToArray())
				t.parent = null;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// Along the own axes (Space.Self, the default) or the world axes.
		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				position = position + TransformDirection(translation);
			else
				position = position + translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		// Around the own axes.
		public void Rotate(Vector3 eulerAngles)
		{
			localRot = localRot * Quaternion.Euler(eulerAngles);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			return this.position + rotation * Vector3.Scale(lossyScale, position);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return Div(Quaternion.Inverse(rotation) * (position - this.position), lossyScale);
		}

		// A zero scale divides to zero.
		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
