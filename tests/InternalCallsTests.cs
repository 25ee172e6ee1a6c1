using System;
using Xunit;
using Object = UnityEngine.Object;
namespace UnityEngineProxy.Tests
{
	public class InternalCallsTests
	{
		// Call i of a class reads bit i of the record's flags: true with only that bit set, false with every other bit set.
		static void Flags(params Func<object, bool>[] calls)
		{
			for (int i = 0; i < calls.Length; i++)
			{
				// The constructor's first argument is the flags word. For i = 1, the record with
				// flags 0b10 must answer true.
				Assert.True(calls[i](new Object(1u << i)), $"call {i}");
				// With every bit set except bit i, for example 0xFFFFFFFD when i = 1, a call that
				// reads any other bit, or treats any nonzero word as true, fails here. The
				// Animator list has fifteen calls, which uses bits 0 to 14.
				Assert.False(calls[i](new Object(~(1u << i))), $"call {i}");
			}
		}
		/// <summary>
		/// The same record is used for both asserts, so only the string argument changes between
		/// the true case and the false case.
		/// </summary>
		static void Named(Func<object, string, bool> call)
		{
			var self = new Object(name: "Jump");
			Assert.True(call(self, "Jump"));
			Assert.False(call(self, "Run"));
		}
		/// <summary>
		/// Only self links to other. The reversed call must be false, so a call that ignores
		/// direction fails.
		/// </summary>
		static void Linked(Func<object, object, bool> call)
		{
			var other = new Object();
			var self = new Object(link: other);
			Assert.True(call(self, other));
			Assert.False(call(other, self));
		}
		static IntPtr Ptr(object o) => ((Object)o).m_CachedPtr;

		[Fact]
		public void Audio()
		{
			Flags(InternalCalls.AudioSource_Get_Custom_PropBypassReverbZones, InternalCalls.AudioSource_Get_Custom_PropMute);
			Assert.False(InternalCalls.Microphone_CUSTOM_IsRecording("Built-in Microphone"));
			Named(InternalCalls.AudioMixer_CUSTOM_ClearFloat);
		}

		[Fact]
		public void MovieAndWebcamTextures()
		{
			Flags(InternalCalls.MovieTexture_Get_Custom_PropLoop, InternalCalls.MovieTexture_Get_Custom_PropIsPlaying, InternalCalls.MovieTexture_Get_Custom_PropIsReadyToPlay);
			Flags(InternalCalls.WebCamTexture_Get_Custom_PropIsPlaying, InternalCalls.WebCamTexture_Get_Custom_PropVideoVerticallyMirrored, InternalCalls.WebCamTexture_Get_Custom_PropDidUpdateThisFrame);
		}

		[Fact]
		public void Animation()
		{
			Flags(InternalCalls.AnimationClip_Get_Custom_PropLegacy, InternalCalls.AnimationClip_Get_Custom_PropHumanMotion);
			Flags(InternalCalls.Animation_Get_Custom_PropPlayAutomatically, InternalCalls.Animation_Get_Custom_PropIsPlaying, InternalCalls.Animation_Get_Custom_PropAnimatePhysics, InternalCalls.Animation_Get_Custom_PropAnimateOnlyIfVisible);
			Named(InternalCalls.Animation_CUSTOM_IsPlaying);
			Flags(InternalCalls.Avatar_Get_Custom_PropIsValid, InternalCalls.Avatar_Get_Custom_PropIsHuman);
		}

		[Fact]
		public void Animator()
		{
			Flags(InternalCalls.Animator_Get_Custom_PropIsOptimizable, InternalCalls.Animator_Get_Custom_PropIsHuman, InternalCalls.Animator_Get_Custom_PropHasRootMotion,
				InternalCalls.Animator_Get_Custom_PropIsRootPositionOrRotationControlledByCurves, InternalCalls.Animator_Get_Custom_PropIsInitialized, InternalCalls.Animator_Get_Custom_PropApplyRootMotion,
				InternalCalls.Animator_Get_Custom_PropLinearVelocityBlending, InternalCalls.Animator_Get_Custom_PropHasTransformHierarchy, InternalCalls.Animator_Get_Custom_PropAllowConstantClipSamplingOptimization,
				InternalCalls.Animator_Get_Custom_PropStabilizeFeet, InternalCalls.Animator_Get_Custom_PropIsMatchingTarget, InternalCalls.Animator_CUSTOM_CheckIfInIKPassInternal,
				InternalCalls.Animator_Get_Custom_PropLayersAffectMassCenter, InternalCalls.Animator_Get_Custom_PropLogWarnings, InternalCalls.Animator_Get_Custom_PropFireEvents);
			Linked(InternalCalls.Animator_CUSTOM_IsControlled);
			Linked(InternalCalls.Animator_CUSTOM_IsBoneTransform);
			Named(InternalCalls.Animator_CUSTOM_GetBoolString);
			Named(InternalCalls.Animator_CUSTOM_IsParameterControlledByCurveString);
		}

		[Fact]
		public void Playables()
		{
			// These lambdas turn IntPtr-taking calls into Func<object, bool>, so Flags can build
			// the objects and pass only their records.
			Flags(o => InternalCalls.AnimationClipPlayable_CUSTOM_GetApplyFootIK(Ptr(o)), o => InternalCalls.AnimationClipPlayable_CUSTOM_GetRemoveStartOffset(Ptr(o)));
			Named((o, name) => InternalCalls.AnimatorControllerPlayable_CUSTOM_GetBoolString(Ptr(o), name));
			Named((o, name) => InternalCalls.AnimatorControllerPlayable_CUSTOM_IsParameterControlledByCurveString(Ptr(o), name));
		}

		[Fact]
		public void Terrain()
		{
			Flags(InternalCalls.Terrain_Get_Custom_PropCollectDetailPatches, InternalCalls.Terrain_Get_Custom_PropCastShadows, InternalCalls.Terrain_Get_Custom_PropDrawHeightmap, InternalCalls.Terrain_Get_Custom_PropDrawTreesAndFoliage);
			Flags(InternalCalls.TerrainData_CUSTOM_NeedUpgradeScaledTreePrototypes);
			Linked(InternalCalls.TerrainData_CUSTOM_HasUser);
			Flags(InternalCalls.Tree_Get_Custom_PropHasSpeedTreeWind);
		}

		[Fact]
		public void Text()
		{
			Flags(InternalCalls.GUIText_Get_Custom_PropRichText);
			Flags(InternalCalls.TextMesh_Get_Custom_PropRichText);
			Flags(InternalCalls.Font_Get_Custom_PropDynamic);
		}

		[Fact]
		public void UICanvas()
		{
			Flags(InternalCalls.Canvas_Get_Custom_PropIsRootCanvas, InternalCalls.Canvas_Get_Custom_PropOverridePixelPerfect, InternalCalls.Canvas_Get_Custom_PropPixelPerfect, InternalCalls.Canvas_Get_Custom_PropOverrideSorting);
			Flags(InternalCalls.CanvasGroup_Get_Custom_PropInteractable, InternalCalls.CanvasGroup_Get_Custom_PropBlocksRaycasts, InternalCalls.CanvasGroup_Get_Custom_PropIgnoreParentGroups);
			Flags(InternalCalls.CanvasRenderer_Get_Custom_PropIsMask, InternalCalls.CanvasRenderer_Get_Custom_PropHasRectClipping, InternalCalls.CanvasRenderer_Get_Custom_PropHasPopInstruction, InternalCalls.CanvasRenderer_Get_Custom_PropCull, InternalCalls.CanvasRenderer_Get_Custom_PropHasMoved);
		}

		[Fact]
		public void SceneObjects()
		{
			Named(InternalCalls.Component_CUSTOM_CompareTag);
			Named(InternalCalls.GameObject_CUSTOM_CompareTag);
			Linked(InternalCalls.Transform_CUSTOM_IsChildOf);
			Named(InternalCalls.MonoBehaviour_CUSTOM_IsInvoking);
			Linked(InternalCalls.Camera_CUSTOM_IsFiltered);
			Flags(InternalCalls.WorldAnchor_CUSTOM_INTERNAL_CALL_IsLocated_Internal);
		}

		[Fact]
		public void MaterialsAndShaders()
		{
			Named(InternalCalls.Material_CUSTOM_IsKeywordEnabled);
			Named(InternalCalls.ProceduralMaterial_CUSTOM_HasProceduralProperty);
			Named(InternalCalls.ProceduralMaterial_CUSTOM_GetProceduralBoolean);
			Named(InternalCalls.ProceduralMaterial_CUSTOM_IsProceduralPropertyVisible);
			Named(InternalCalls.ProceduralMaterial_CUSTOM_IsProceduralPropertyCached);
			Named(InternalCalls.ComputeShader_CUSTOM_HasKernel);
		}

		[Fact]
		public unsafe void Math()
		{
			// The matrix has 2, 4, 5 and 1 on its diagonal and 3 at index 3, so its inverse holds
			// the reciprocals 0.5, 0.25 and 0.2 and -3/2 = -1.5 at index 3. The all-ones matrix
			// has determinant zero, so Invert must report false.
			float[] matrix = { 2, 0, 0, 3, 0, 4, 0, 0, 0, 0, 5, 0, 0, 0, 0, 1 }, inverse = new float[16], singular = new float[16];
			Array.Fill(singular, 1f);
			fixed (float* m = matrix, dest = inverse, s = singular)
			{
				Assert.True(InternalCalls.Matrix4x4_CUSTOM_INTERNAL_CALL_Invert((IntPtr)m, (IntPtr)dest));
				Assert.Equal(new float[] { 0.5f, 0, 0, -1.5f, 0, 0.25f, 0, 0, 0, 0, 0.2f, 0, 0, 0, 0, 1 }, inverse);
				Assert.False(InternalCalls.Matrix4x4_CUSTOM_INTERNAL_CALL_Invert((IntPtr)s, (IntPtr)dest));
			}
			// The asserted results fit reading the six floats as center (0,0,0) and extents
			// (1,2,3). The point (1,-2,0) lies exactly on two faces and counts as inside. The
			// point with z = 3.5 exceeds the z extent of 3.
			float[] bounds = { 0, 0, 0, 1, 2, 3 }, edge = { 1, -2, 0 }, outside = { 0, 0, 3.5f }, color = new float[4];
			fixed (float* b = bounds, p = edge, q = outside, c = color)
			{
				Assert.True(InternalCalls.Bounds_CUSTOM_INTERNAL_CALL_Internal_Contains((IntPtr)b, (IntPtr)p));
				Assert.False(InternalCalls.Bounds_CUSTOM_INTERNAL_CALL_Internal_Contains((IntPtr)b, (IntPtr)q));
				// With six hex digits, alpha defaults to 1. 0x80 = 128, so green becomes 128/255.
				Assert.True(InternalCalls.ColorUtility_CUSTOM_DoTryParseHtmlColor("#FF8000", (IntPtr)c));
				Assert.Equal(new[] { 1f, 128 / 255f, 0, 1 }, color);
				// An eight-digit string carries alpha in its last byte, and lowercase hex is
				// accepted.
				Assert.True(InternalCalls.ColorUtility_CUSTOM_DoTryParseHtmlColor("#00ff0080", (IntPtr)c));
				Assert.Equal(new[] { 0, 1f, 0, 128 / 255f }, color);
				// Five digits fits neither the six-digit nor the eight-digit form, so parsing
				// fails.
				Assert.False(InternalCalls.ColorUtility_CUSTOM_DoTryParseHtmlColor("#00ff0", (IntPtr)c));
			}
		}

		[Fact]
		public void AssetsStorageAndAds()
		{
			Named(InternalCalls.AssetBundle_CUSTOM_Contains);
			// Both Caching calls get IntPtr.Zero as their second argument, and both are asserted
			// false.
			Assert.False(InternalCalls.Caching_CUSTOM_INTERNAL_CALL_IsVersionCached("bundle.unity3d", IntPtr.Zero));
			Assert.False(InternalCalls.Caching_CUSTOM_INTERNAL_CALL_MarkAsUsed("bundle.unity3d", IntPtr.Zero));
			Assert.True(InternalCalls.PlayerPrefs_CUSTOM_TrySetSetString("volume", "0.8"));
			// The same call that accepts a short value must refuse a value of 524,288 characters.
			Assert.False(InternalCalls.PlayerPrefs_CUSTOM_TrySetSetString("k", new string('x', 512 * 1024)));
			Assert.False(InternalCalls.UnityAdsInternal_CUSTOM_CanShowAds("rewardedVideo"));
		}

		[Fact]
		public void PhysicsAndNavigation()
		{
			// These calls take a second pointer argument, here IntPtr.Zero. The result must still
			// follow the flag bit that Flags sets.
			Flags(o => InternalCalls.WheelCollider_CUSTOM_GetGroundHit(o, IntPtr.Zero));
			Flags(o => InternalCalls.CharacterController_CUSTOM_INTERNAL_CALL_SimpleMove(o, IntPtr.Zero));
			Flags(o => InternalCalls.Rigidbody2D_CUSTOM_INTERNAL_CALL_OverlapPoint(o, IntPtr.Zero));
			Flags(o => InternalCalls.NavMeshAgent_CUSTOM_INTERNAL_CALL_SetDestination(o, IntPtr.Zero), o => InternalCalls.NavMeshAgent_CUSTOM_INTERNAL_CALL_Warp(o, IntPtr.Zero), o => InternalCalls.NavMeshAgent_CUSTOM_FindClosestEdge(o, IntPtr.Zero));
		}

		[Fact]
		public void AndroidJNI()
		{
			// This builds a chain in which obj links to subClass and subClass links to baseClass.
			// baseClass sets bit 0 and obj sets bit 2.
			var baseClass = new Object(flags: 1);
			var subClass = new Object(link: baseClass);
			IntPtr obj = Ptr(new Object(flags: 0b100, link: subClass)), sub = Ptr(subClass), @base = Ptr(baseClass);
			Assert.True(InternalCalls.AndroidJNI_CUSTOM_IsSameObject(obj, obj));
			Assert.False(InternalCalls.AndroidJNI_CUSTOM_IsSameObject(obj, sub));
			// obj passes for its direct link but not for baseClass two links up, so following a
			// single link satisfies both asserts.
			Assert.True(InternalCalls.AndroidJNI_CUSTOM_IsInstanceOf(obj, sub));
			Assert.False(InternalCalls.AndroidJNI_CUSTOM_IsInstanceOf(obj, @base));
			// This is true in the direction in which sub's record links to base, and false in the
			// reverse direction.
			Assert.True(InternalCalls.AndroidJNI_CUSTOM_IsAssignableFrom(sub, @base));
			Assert.False(InternalCalls.AndroidJNI_CUSTOM_IsAssignableFrom(@base, sub));
			// The integer argument picks a bit of the record's flags. obj has only bit 2 set, so
			// bit 2 gives true and bit 0 gives false.
			Assert.True(InternalCalls.AndroidJNI_CUSTOM_GetBooleanField(obj, 2));
			Assert.False(InternalCalls.AndroidJNI_CUSTOM_GetBooleanField(obj, 0));
			// baseClass has only bit 0 set, so the static read follows the same bit rule on the
			// class's record.
			Assert.True(InternalCalls.AndroidJNI_CUSTOM_GetStaticBooleanField(@base, 0));
			Assert.False(InternalCalls.AndroidJNI_CUSTOM_GetStaticBooleanField(@base, 2));
		}

		[Fact]
		public void NullObjectsAndStringsAnswerFalse()
		{
			// A null object, a null link argument and a null tag string each answer false.
			Assert.False(InternalCalls.AudioSource_Get_Custom_PropMute(null));
			Assert.False(InternalCalls.Transform_CUSTOM_IsChildOf(new Object(), null));
			Assert.False(InternalCalls.GameObject_CUSTOM_CompareTag(new Object(name: "Player"), null));
		}
	}
}
