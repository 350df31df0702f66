// Stand-in for the Colorful image effects (CC_PhotoFilter, CC_Wiggle, CC_Levels, CC_FastVignette): components holding the settings GridLoader gives them; nothing is rendered here.
using UnityEngine;

public class CC_PhotoFilter : MonoBehaviour
{
	public Color color;
	public float density;
}

public class CC_Wiggle : MonoBehaviour
{
}

public class CC_Levels : MonoBehaviour
{
}

public class CC_FastVignette : MonoBehaviour
{
}
