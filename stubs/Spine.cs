// Stand-in for the Spine runtime types that src/Spine lacks (Spine, Spine.Unity): a blank placeholder skeleton whose every animation lasts SkeletonAnimation.length.
using System;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public Animation(string name, float duration) { this.name = name; this.duration = duration; }
		public string name;
		public float duration;
	}

	public class TrackEntry
	{
		public Animation animation;
		public bool loop;
		public float trackTime;
		public Animation Animation => animation;
	}

	public class AnimationState
	{
		/// <summary>
		/// Only four tracks exist here, so SetAnimation on track 4 or above throws; Spine grows its
		/// track list instead.
		/// </summary>
		readonly TrackEntry[] tracks = new TrackEntry[4];
		internal float length = 1f;

		public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Length ? tracks[trackIndex] : null;
		/// <summary>
		/// Any name is accepted here and lasts length seconds; Spine throws when the skeleton data
		/// has no animation of that name.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
			tracks[trackIndex] = new TrackEntry { animation = new Animation(animationName, length), loop = loop };
		public void ClearTrack(int trackIndex) { tracks[trackIndex] = null; }

		internal void Update(float delta)
		{
			foreach (TrackEntry t in tracks)
			{
				if (t == null) continue;
				t.trackTime += delta;
				if (!t.loop && t.trackTime > t.animation.duration) t.trackTime = t.animation.duration;
			}
		}
	}

	public class Bone
	{
		public float WorldX { get; set; }
		public float WorldY { get; set; }
	}

	public class Attachment
	{
		public Attachment(string name) { Name = name; }
		public string Name { get; }
	}

	public class RegionAttachment : Attachment
	{
		public RegionAttachment(string name) : base(name) { }
		public object RendererObject { get; set; }
		public string Path { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public float X { get; set; }
		public float Y { get => y; set => y = value; }
		public float Rotation { get; set; }
		public float ScaleX { get; set; } = 1;
		public float ScaleY { get; set; } = 1;
		public float[] offset = new float[8];
		public float y;
		public float[] uvs = new float[8];
		public void SetUVs(float u, float v, float u2, float v2, bool rotate)
		{
			uvs = rotate ? new[] { u, v2, u, v, u2, v, u2, v2 } : new[] { u, v2, u2, v2, u2, v, u, v };
		}
	}

	public class MeshAttachment : Attachment
	{
		public MeshAttachment(string name) : base(name) { }
		public object RendererObject { get; set; }
		public string Path { get; set; }
		public int[] Bones { get; set; }
		public int[] Edges { get; set; }
		public int[] Triangles { get => triangles; set => triangles = value; }
		public int[] triangles;
		public float[] Vertices { get; set; }
		public int WorldVerticesLength { get; set; }
		public int HullLength { get; set; }
		public bool RegionRotate { get; set; }
		public float RegionU { get; set; }
		public float RegionV { get; set; }
		public float RegionU2 { get; set; }
		public float RegionV2 { get; set; }
		public float[] RegionUVs { get; set; }
		float[] uvs;
		public void UpdateUVs()
		{
			float[] r = RegionUVs ?? new float[0];
			uvs = new float[r.Length];
			float w = RegionU2 - RegionU, h = RegionV2 - RegionV;
			// RegionRotate is ignored here; Spine maps the UVs of a rotated region differently.
			for (int i = 0; i + 1 < r.Length; i += 2)
			{
				uvs[i] = RegionU + r[i] * w;
				uvs[i + 1] = RegionV + r[i + 1] * h;
			}
		}
	}

	public class Slot
	{
		public Attachment Attachment { get; set; }
	}

	// Blank: no bones or slots.
	public class Skeleton
	{
		public void SetToSetupPose() { }
		public Bone FindBone(string boneName) => null;
		public Slot FindSlot(string slotName) => null;
	}

	public enum TextureWrap { MirroredRepeat = 0x8370, ClampToEdge = 0x812F, Repeat = 0x2901 }

	public class AtlasPage
	{
		public string name;
		public int width, height;
		public TextureWrap uWrap, vWrap;
		public object rendererObject;
	}

	public class AtlasRegion
	{
		public AtlasPage page;
		public string name;
		public int width, height, originalWidth, originalHeight;
		public bool rotate;
	}
}

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject { }
	public class MeshGenerator { }

	public class SkeletonAnimation : MonoBehaviour
	{
		// Stand-in only: the length of every animation of this blank skeleton.
		public float length = 1f;
		public float timeScale = 1f;
		public bool loop;
		public SkeletonDataAsset skeletonDataAsset;
		[SerializeField] protected string _animationName;
		public bool CharacterIsPooled;
		[NonSerialized] public Spine.AnimationState state = new Spine.AnimationState();
		[NonSerialized] public Skeleton skeleton = new Skeleton();

		public Skeleton Skeleton => skeleton;
		public Spine.AnimationState AnimationState => state;
		public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

		public string AnimationName
		{
			get => state.GetCurrent(0)?.animation.name;
			set
			{
				if (_animationName == value)
				{
					TrackEntry entry = state.GetCurrent(0);
					if (entry != null && entry.loop == loop) return;
				}
				_animationName = value;
				state.length = length;
				if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
				else state.SetAnimation(0, value, loop);
			}
		}

		void Awake()
		{
			state.length = length;
			if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
		}

		internal static void TickAll(float deltaTime)
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (mb is SkeletonAnimation s && !s.destroyed && s.isOn)
				{
					s.state.length = s.length;
					s.state.Update(deltaTime * s.timeScale);
				}
		}
	}

	public class SkeletonUtilityBone : MonoBehaviour
	{
		public enum Mode { Follow = 0, Override = 1 }
		public Mode mode;
	}

	public static class SkeletonExtensions
	{
		public static Vector3 GetWorldPosition(this Bone bone, Transform transform) => transform.TransformPoint(bone.WorldX, bone.WorldY, 0);
	}
}
