/* Stand-in for the Unity engine's native library (UnityPlayer): the 95 calls that InternalCalls.PInvokeCalls imports,
   each answering from its arguments by the rules in the README. A null record or a null string answers 0. */
#include <stdint.h>

typedef struct Record { uint32_t flags; const uint16_t *name; const struct Record *link; } Record;

static int bit(const Record *r, uintptr_t n) { return r && n < 32 && (r->flags >> n & 1); }
static int same_string(const uint16_t *a, const uint16_t *b)
{
	if (!a || !b) return 0;
	while (*a && *a == *b) a++, b++;
	return *a == *b;
}
static int length(const uint16_t *s) { int n = 0; while (s[n]) n++; return n; }

#define FLAG(call, n) int call(const Record *self, const void *unread) { return bit(self, n); }
#define NAME(call) int call(const Record *self, const uint16_t *name) { return self && same_string(self->name, name); }
#define LINK(call) int call(const Record *self, const Record *other) { return self && other && self->link == other; }
#define NONE(call) int call(const uint16_t *s, const void *unread) { return 0; }

FLAG(AudioSource_Get_Custom_PropBypassReverbZones, 0)
FLAG(AudioSource_Get_Custom_PropMute, 1)
NONE(Microphone_CUSTOM_IsRecording)
FLAG(MovieTexture_Get_Custom_PropLoop, 0)
FLAG(MovieTexture_Get_Custom_PropIsPlaying, 1)
FLAG(MovieTexture_Get_Custom_PropIsReadyToPlay, 2)
FLAG(WebCamTexture_Get_Custom_PropIsPlaying, 0)
FLAG(WebCamTexture_Get_Custom_PropVideoVerticallyMirrored, 1)
FLAG(WebCamTexture_Get_Custom_PropDidUpdateThisFrame, 2)
FLAG(AnimationClip_Get_Custom_PropLegacy, 0)
FLAG(AnimationClip_Get_Custom_PropHumanMotion, 1)
FLAG(Animation_Get_Custom_PropPlayAutomatically, 0)
FLAG(Animation_Get_Custom_PropIsPlaying, 1)
FLAG(Animation_Get_Custom_PropAnimatePhysics, 2)
FLAG(Animation_Get_Custom_PropAnimateOnlyIfVisible, 3)
FLAG(Animator_Get_Custom_PropIsOptimizable, 0)
FLAG(Animator_Get_Custom_PropIsHuman, 1)
FLAG(Animator_Get_Custom_PropHasRootMotion, 2)
FLAG(Animator_Get_Custom_PropIsRootPositionOrRotationControlledByCurves, 3)
FLAG(Animator_Get_Custom_PropIsInitialized, 4)
FLAG(Animator_Get_Custom_PropApplyRootMotion, 5)
FLAG(Animator_Get_Custom_PropLinearVelocityBlending, 6)
FLAG(Animator_Get_Custom_PropHasTransformHierarchy, 7)
FLAG(Animator_Get_Custom_PropAllowConstantClipSamplingOptimization, 8)
FLAG(Animator_Get_Custom_PropStabilizeFeet, 9)
FLAG(Animator_Get_Custom_PropIsMatchingTarget, 10)
FLAG(Animator_CUSTOM_CheckIfInIKPassInternal, 11)
FLAG(Animator_Get_Custom_PropLayersAffectMassCenter, 12)
FLAG(Animator_Get_Custom_PropLogWarnings, 13)
FLAG(Animator_Get_Custom_PropFireEvents, 14)
FLAG(Avatar_Get_Custom_PropIsValid, 0)
FLAG(Avatar_Get_Custom_PropIsHuman, 1)
FLAG(AnimationClipPlayable_CUSTOM_GetApplyFootIK, 0)
FLAG(AnimationClipPlayable_CUSTOM_GetRemoveStartOffset, 1)
FLAG(TerrainData_CUSTOM_NeedUpgradeScaledTreePrototypes, 0)
FLAG(Terrain_Get_Custom_PropCollectDetailPatches, 0)
FLAG(Terrain_Get_Custom_PropCastShadows, 1)
FLAG(Terrain_Get_Custom_PropDrawHeightmap, 2)
FLAG(Terrain_Get_Custom_PropDrawTreesAndFoliage, 3)
FLAG(Tree_Get_Custom_PropHasSpeedTreeWind, 0)
FLAG(GUIText_Get_Custom_PropRichText, 0)
FLAG(TextMesh_Get_Custom_PropRichText, 0)
FLAG(Font_Get_Custom_PropDynamic, 0)
FLAG(Canvas_Get_Custom_PropIsRootCanvas, 0)
FLAG(Canvas_Get_Custom_PropOverridePixelPerfect, 1)
FLAG(Canvas_Get_Custom_PropPixelPerfect, 2)
FLAG(Canvas_Get_Custom_PropOverrideSorting, 3)
FLAG(CanvasGroup_Get_Custom_PropInteractable, 0)
FLAG(CanvasGroup_Get_Custom_PropBlocksRaycasts, 1)
FLAG(CanvasGroup_Get_Custom_PropIgnoreParentGroups, 2)
FLAG(CanvasRenderer_Get_Custom_PropIsMask, 0)
FLAG(CanvasRenderer_Get_Custom_PropHasRectClipping, 1)
FLAG(CanvasRenderer_Get_Custom_PropHasPopInstruction, 2)
FLAG(CanvasRenderer_Get_Custom_PropCull, 3)
FLAG(CanvasRenderer_Get_Custom_PropHasMoved, 4)
NONE(UnityAdsInternal_CUSTOM_CanShowAds)
FLAG(WorldAnchor_CUSTOM_INTERNAL_CALL_IsLocated_Internal, 0)
NAME(AssetBundle_CUSTOM_Contains)
NONE(Caching_CUSTOM_INTERNAL_CALL_IsVersionCached)
NONE(Caching_CUSTOM_INTERNAL_CALL_MarkAsUsed)
NAME(Component_CUSTOM_CompareTag)
LINK(Transform_CUSTOM_IsChildOf)
NAME(Material_CUSTOM_IsKeywordEnabled)
NAME(ProceduralMaterial_CUSTOM_HasProceduralProperty)
NAME(ProceduralMaterial_CUSTOM_GetProceduralBoolean)
NAME(ProceduralMaterial_CUSTOM_IsProceduralPropertyVisible)
NAME(ProceduralMaterial_CUSTOM_IsProceduralPropertyCached)
LINK(Camera_CUSTOM_IsFiltered)
NAME(ComputeShader_CUSTOM_HasKernel)
NAME(MonoBehaviour_CUSTOM_IsInvoking)
NAME(GameObject_CUSTOM_CompareTag)
FLAG(WheelCollider_CUSTOM_GetGroundHit, 0)
FLAG(CharacterController_CUSTOM_INTERNAL_CALL_SimpleMove, 0)
FLAG(Rigidbody2D_CUSTOM_INTERNAL_CALL_OverlapPoint, 0)
FLAG(NavMeshAgent_CUSTOM_INTERNAL_CALL_SetDestination, 0)
FLAG(NavMeshAgent_CUSTOM_INTERNAL_CALL_Warp, 1)
FLAG(NavMeshAgent_CUSTOM_FindClosestEdge, 2)
NAME(AudioMixer_CUSTOM_ClearFloat)
NAME(Animation_CUSTOM_IsPlaying)
LINK(Animator_CUSTOM_IsControlled)
LINK(Animator_CUSTOM_IsBoneTransform)
NAME(Animator_CUSTOM_GetBoolString)
NAME(Animator_CUSTOM_IsParameterControlledByCurveString)
NAME(AnimatorControllerPlayable_CUSTOM_GetBoolString)
NAME(AnimatorControllerPlayable_CUSTOM_IsParameterControlledByCurveString)
LINK(TerrainData_CUSTOM_HasUser)

/* Android JNI: a jobject's or jclass's record links to its class (a class's, to its superclass). */
int AndroidJNI_CUSTOM_IsSameObject(const Record *obj1, const Record *obj2) { return obj1 && obj1 == obj2; }
int AndroidJNI_CUSTOM_IsInstanceOf(const Record *obj, const Record *clazz) { return obj && clazz && obj->link == clazz; }
int AndroidJNI_CUSTOM_IsAssignableFrom(const Record *clazz1, const Record *clazz2) { return clazz1 && clazz2 && (clazz1 == clazz2 || clazz1->link == clazz2); }
int AndroidJNI_CUSTOM_GetBooleanField(const Record *obj, uintptr_t fieldID) { return bit(obj, fieldID); }
int AndroidJNI_CUSTOM_GetStaticBooleanField(const Record *clazz, uintptr_t fieldID) { return bit(clazz, fieldID); }

/* The web player's PlayerPrefs hold at most 1 MiB of key and value together. */
int PlayerPrefs_CUSTOM_TrySetSetString(const uint16_t *key, const uint16_t *value)
{
	return key && value && 2 * ((uint64_t)length(key) + length(value)) <= 1048576;
}

/* Gauss-Jordan elimination with partial pivoting; dest is written only when the matrix has an inverse. */
int Matrix4x4_CUSTOM_INTERNAL_CALL_Invert(const float *in, float *dest)
{
	double a[4][8];
	for (int r = 0; r < 4; r++)
		for (int c = 0; c < 8; c++) a[r][c] = c < 4 ? in[r * 4 + c] : c - 4 == r;
	for (int c = 0; c < 4; c++) {
		int p = c;
		for (int r = c + 1; r < 4; r++) if (a[r][c] * a[r][c] > a[p][c] * a[p][c]) p = r;
		if (a[p][c] == 0) return 0;
		for (int k = 0; k < 8; k++) { double t = a[c][k]; a[c][k] = a[p][k]; a[p][k] = t; }
		for (int k = 7; k >= c; k--) a[c][k] /= a[c][c];
		for (int r = 0; r < 4; r++)
			if (r != c) for (int k = 7; k >= c; k--) a[r][k] -= a[r][c] * a[c][k];
	}
	for (int r = 0; r < 4; r++)
		for (int c = 0; c < 4; c++) dest[r * 4 + c] = (float)a[r][c + 4];
	return 1;
}

/* m: center x, y, z then extents x, y, z. */
int Bounds_CUSTOM_INTERNAL_CALL_Internal_Contains(const float *m, const float *point)
{
	for (int i = 0; i < 3; i++)
		if (point[i] < m[i] - m[i + 3] || point[i] > m[i] + m[i + 3]) return 0;
	return 1;
}

static int hex(uint16_t c) { return c >= '0' && c <= '9' ? c - '0' : (c | 32) >= 'a' && (c | 32) <= 'f' ? (c | 32) - 'a' + 10 : -1; }

/* "#RRGGBB" or "#RRGGBBAA" into r, g, b, a, each byte / 255 (alpha 1 when left out). */
int ColorUtility_CUSTOM_DoTryParseHtmlColor(const uint16_t *html, float *color)
{
	if (!html || html[0] != '#') return 0;
	int n = length(html) - 1;
	if (n != 6 && n != 8) return 0;
	float rgba[4] = { 0, 0, 0, 1 };
	for (int i = 0; i < n; i += 2) {
		int high = hex(html[1 + i]), low = hex(html[2 + i]);
		if (high < 0 || low < 0) return 0;
		rgba[i / 2] = (high * 16 + low) / 255.0f;
	}
	for (int i = 0; i < 4; i++) color[i] = rgba[i];
	return 1;
}
