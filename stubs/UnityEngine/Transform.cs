// Stand-in for Unity's Transform and RectTransform (UnityEngine): the hierarchy and the pose. Local
// position, rotation and scale are kept; world values are computed through the parents, in Unity's
// conventions (left-handed; Euler angles applied Z, X, Y; forward = rotation * (0, 0, 1)).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each Transform keeps its local position, rotation and scale and links to its parent and
	/// children, and every world value is computed by walking up through the parents on each read.
	/// SetParent and ReplaceBy update both the child's parent link and the parent's children list
	/// so the two stay in step. RectTransform computes anchoredPosition and the offsets from the
	/// local position, its anchors and pivot, and the parent's rect size.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 lp = Vector3.zero;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		internal Transform() {}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return Quaternion.ToEuler(lr); } set { lr = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : Quaternion.Mul(parentT.rotation, lr); }
			set { lr = parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value); }
		}

		public Vector3 eulerAngles { get { return Quaternion.ToEuler(rotation); } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// lossyScale is internal in this stub, while Unity's Transform.lossyScale is public.
		/// </summary>
		internal Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0f, 0f, 1f)); } }
		public Vector3 right { get { return Quaternion.Rotate(rotation, new Vector3(1f, 0f, 0f)); } }
		public Vector3 up { get { return Quaternion.Rotate(rotation, new Vector3(0f, 1f, 0f)); } }

		// Local point to world point (scale, then rotation, then position, up through the parents).
		internal Vector3 TransformPoint(Vector3 p)
		{
			// TransformPoint is internal in this stub, while Unity's Transform.TransformPoint is
			// public.
			Vector3 q = lp + Quaternion.Rotate(lr, Vector3.Scale(ls, p));
			return parentT == null ? q : parentT.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
			q = Quaternion.Rotate(Quaternion.Inverse(lr), q - lp);
			return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformDirection(Vector3 d) { return Quaternion.Rotate(rotation, d); }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Rotate(Quaternion.Inverse(rotation), d); }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		// worldPositionStays keeps the world pose; otherwise the local values are kept.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			for (Transform a = p; !ReferenceEquals(a, null); a = a.parentT) if (ReferenceEquals(a, this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A descendant by name or path ("a/b"), inactive ones included.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude < 1e-6f) return;
			rotation = Quaternion.LookRotation(d, worldUp);
		}

		// Rotations in the object's own space (Unity's default Space.Self).
		public void Rotate(Vector3 eulers) { lr = Quaternion.Mul(lr, Quaternion.Euler(eulers)); }
		public void Rotate(Vector3 axis, float angle) { lr = Quaternion.Mul(lr, Quaternion.AngleAxis(angle, axis)); }

		internal override void Relink(Component original, Dictionary<object, object> map)
		{
			base.Relink(original, map);
			Transform o = (Transform)original;
			object p;
			parentT = o.parentT != null && map.TryGetValue(o.parentT, out p) ? (Transform)p : null;
			children = new List<Transform>();
			foreach (Transform c in o.children) children.Add((Transform)map[c]);
		}

		// AddComponent<RectTransform>(): r takes this Transform's place, parent, children and pose.
		internal void ReplaceBy(Transform r)
		{
			r.go = go; r.lp = lp; r.lr = lr; r.ls = ls;
			r.parentT = parentT; r.children = children;
			foreach (Transform c in children) c.parentT = r;
			if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
			go.components[go.components.IndexOf(this)] = r;
			go.tr = r;
			destroyed = true;
		}
	}

	public sealed class RectTransform : Transform
	{
		Vector2 anchorMinV = new Vector2(0.5f, 0.5f), anchorMaxV = new Vector2(0.5f, 0.5f), pivotV = new Vector2(0.5f, 0.5f);
		Vector2 size = new Vector2(100f, 100f);

		internal RectTransform() {}

		// Changing anchors or pivot keeps anchoredPosition and sizeDelta, as in Unity.
		public Vector2 anchorMin { get { return anchorMinV; } set { Vector2 a = anchoredPosition; anchorMinV = value; anchoredPosition = a; } }
		public Vector2 anchorMax { get { return anchorMaxV; } set { Vector2 a = anchoredPosition; anchorMaxV = value; anchoredPosition = a; } }
		public Vector2 pivot { get { return pivotV; } set { Vector2 a = anchoredPosition; pivotV = value; anchoredPosition = a; } }
		/// <summary>
		/// The sizeDelta setter is internal in this stub, while Unity's RectTransform.sizeDelta can
		/// be set publicly.
		/// </summary>
		public Vector2 sizeDelta { get { return size; } internal set { size = value; } }

		// The rect's width and height: sizeDelta plus the anchors' share of the parent rect.
		internal Vector2 RectSize
		{
			get
			{
				Vector2 ps = ParentSize;
				return new Vector2(size.x + (anchorMaxV.x - anchorMinV.x) * ps.x, size.y + (anchorMaxV.y - anchorMinV.y) * ps.y);
			}
		}

		Vector2 ParentSize { get { RectTransform p = parentT as RectTransform; return p == null ? Vector2.zero : p.RectSize; } }

		// The local position of the anchor reference point (anchors blended by the pivot, in the parent rect).
		Vector2 AnchorReference
		{
			get
			{
				RectTransform p = parentT as RectTransform;
				if (p == null) return Vector2.zero;
				Vector2 ps = p.RectSize;
				return new Vector2(ps.x * (Mathf.Lerp(anchorMinV.x, anchorMaxV.x, pivotV.x) - p.pivotV.x),
					ps.y * (Mathf.Lerp(anchorMinV.y, anchorMaxV.y, pivotV.y) - p.pivotV.y));
			}
		}

		public Vector2 anchoredPosition
		{
			get { Vector2 r = AnchorReference; return new Vector2(lp.x - r.x, lp.y - r.y); }
			set { Vector2 r = AnchorReference; lp = new Vector3(r.x + value.x, r.y + value.y, lp.z); }
		}

		public Vector2 offsetMin
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x - size.x * pivotV.x, a.y - size.y * pivotV.y); }
			set
			{
				Vector2 o = value - offsetMin, a = anchoredPosition;
				size = size - o;
				anchoredPosition = new Vector2(a.x + o.x * (1f - pivotV.x), a.y + o.y * (1f - pivotV.y));
			}
		}

		public Vector2 offsetMax
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x + size.x * (1f - pivotV.x), a.y + size.y * (1f - pivotV.y)); }
			set
			{
				Vector2 o = value - offsetMax, a = anchoredPosition;
				size = size + o;
				anchoredPosition = new Vector2(a.x + o.x * pivotV.x, a.y + o.y * pivotV.y);
			}
		}

		// World positions of the rect's corners: bottom-left, top-left, top-right, bottom-right.
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Vector2 s = RectSize;
			float x0 = -pivotV.x * s.x, y0 = -pivotV.y * s.y, x1 = x0 + s.x, y1 = y0 + s.y;
			fourCornersArray[0] = TransformPoint(new Vector3(x0, y0, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(x0, y1, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(x1, y1, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(x1, y0, 0f));
		}
	}
}
