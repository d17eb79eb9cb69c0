// 2DxFX stand-in: the colour effect is a component that is only switched on and off.
public class _2dxFX_ColorRGB : UnityEngine.MonoBehaviour {}
