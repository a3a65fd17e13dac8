/*
 * Holds ordering constants for drawing the scene: render queue values, object depths and widget
 * depths, each set listed in ascending order. GetZOffset turns an object depth into a z offset and
 * gives several depths the same value. AnimTest, for instance, sets a sprite's depth from
 * Object_Depth.Depth_Johnny.
 */
using UnityEngine;

public class NGUIDepthHelper
{
	/// <summary>
	/// Queue values fall in two bands, 1000 to 1020 and 3000 to 3130.
	/// </summary>
	public enum RenderQueue
	{
		Queue_BackgroundStatic		= 1000,
		Queue_BackgroundDynamic		= 1010,
        Queue_BackgroundSuper		= 1020,
		Queue_BackgroundBlocker		= 3000,
		Queue_WaterBack				= 3015,
		Queue_Collectables			= 3020,
		Queue_Enemies				= 3030,
		Queue_MermiadUnderwater		= 3040,
		Queue_StickyUnderwater		= 3050,
		Queue_Johnny				= 3060,
		Queue_Mermaid				= 3070,
		Queue_Sticky				= 3080,
		Queue_Shark					= 3090,
		Queue_WaterFront			= 3095,
		Queue_Foreground			= 3100,
		Queue_Spark					= 3105,
		Queue_Explosion				= 3110,
		Queue_StickyIcon			= 3120,
		Queue_Overlay				= 3130
	}
	
	/// <summary>
	/// Values step by 5 to 50, which leaves unused numbers between them; for example, Feather at
	/// 175 sits between FloatingHeart at 150 and BirdPoop at 200.
	/// </summary>
	public enum Object_Depth
	{
		Depth_BackgroundStatic		= 0,
		Depth_BackgroundDynamic		= 10,
		Depth_BackgroundSuper		= 15,
		Depth_BackgroundBlocker		= 20,
		Depth_WaterBack				= 30,
		Depth_Chest					= 50,
		Depth_PopCan				= 100,
		Depth_FloatingHeart			= 150,
		Depth_Feather				= 175,
		Depth_BirdPoop				= 200,
		Depth_Seagull				= 225,
		Depth_Jellyfish				= 250,
		Depth_Pufferfish			= 275,
		Depth_Piranha				= 300,
		Depth_SeaMineBackground		= 325,
		Depth_SeaMineForeground		= 350,
		Depth_SeaMine				= 400,
		Depth_MermaidUnderwater		= 450,
		Depth_StickyUnderwater		= 500,
		Depth_Johnny				= 550,
		Depth_Mermaid				= 600,
		Depth_Sticky				= 650,
		Depth_Shark					= 700,
		Depth_WaterFront			= 750,
		Depth_Spark					= 800,
		Depth_Explosion				= 850,
		Depth_StickyIcon			= 900,
		Depth_UI					= 950,
		Depth_Overlay				= 1000,
	}
	
	public enum Widget_Depth
	{
		Depth_BackgroundDay = 0,
		Depth_BackgroundGoldenHour = 1,
		Depth_BackgroundNight = 2,
		Depth_StarField = 10,
		Depth_SunAndMoon = 11,
		Depth_SunGoldenHour = 12,
		Depth_BackgroundBlocker = 20
	}
	
	/// <summary>
	/// Offsets run from -4 for the static background up to 2.8 for the overlay, and groups share a
	/// value: Seagull and SeaMine both get 0.2, and Feather through Piranha get 0.4. The offsets do
	/// not always follow depth order. Seagull (225) gets 0.2 while BirdPoop (200) gets 0.4, and
	/// StickyIcon (900) gets 1.5, below Spark (800) at 2.2. SeaMineBackground, SeaMineForeground
	/// and WaterFront have no case, so they return the initial 0.
	/// </summary>
	public static float GetZOffset(Object_Depth depthValue)
	{
		float ret = 0.0f;
	
		switch(depthValue)
		{
		case Object_Depth.Depth_BackgroundStatic:
			ret = -4.0f;
			break;
			
		case Object_Depth.Depth_BackgroundDynamic:
			ret = -3.0f;
			break;
			
		case Object_Depth.Depth_BackgroundSuper:
			ret = -2.5f;
			break;
			
		case Object_Depth.Depth_BackgroundBlocker:
			ret = -2.0f;
			break;
			
		case Object_Depth.Depth_WaterBack:
			ret = -1.0f;
			break;
			
		case Object_Depth.Depth_Chest:
			ret = -0.2f;
			break;
			
		case Object_Depth.Depth_PopCan:
		case Object_Depth.Depth_FloatingHeart:
			ret = 0.0f;
			break;
			
		case Object_Depth.Depth_Seagull:
		case Object_Depth.Depth_SeaMine:
			ret = 0.2f;
			break;
			
		case Object_Depth.Depth_Feather:
		case Object_Depth.Depth_BirdPoop:
		case Object_Depth.Depth_Jellyfish:
		case Object_Depth.Depth_Pufferfish:
		case Object_Depth.Depth_Piranha:
			ret = 0.4f;
			break;
			
		case Object_Depth.Depth_MermaidUnderwater:
		case Object_Depth.Depth_StickyUnderwater:
			ret = 0.6f;
			break;
			
		case Object_Depth.Depth_Johnny:
			ret = 1.0f;
			break;
			
		case Object_Depth.Depth_Mermaid:
		case Object_Depth.Depth_Sticky:
			ret = 1.2f;
			break;
			
		case Object_Depth.Depth_Shark:
			ret = 1.4f;
			break;
			
		case Object_Depth.Depth_StickyIcon:
			ret = 1.5f;
			break;
			
		case Object_Depth.Depth_Spark:
			ret = 2.2f;
			break;
			
		case Object_Depth.Depth_Explosion:
			ret = 2.4f;
			break;
			
		case Object_Depth.Depth_UI:
			ret = 2.6f;
			break;

		case Object_Depth.Depth_Overlay:
			ret = 2.8f;
			break;
		}
		
		return ret;
	}
}
