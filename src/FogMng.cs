/*
 * Chainable setters for Unity's global RenderSettings fog and ambient light, for example new
 * FogMng().Fog(true).Mode(FogMode.Linear).Distance(10f, 50f). No state is held, so every instance
 * changes the same scene-wide values.
 */
using UnityEngine;

public class FogMng
{
	public FogMng()
	{
	}

	public FogMng Fog( bool enable )
	{
		RenderSettings.fog = enable;
		return this;
	}

	public FogMng Mode( FogMode mode )
	{
		RenderSettings.fogMode = mode;
		return this;
	}

	public FogMng Density( float val )
	{
		RenderSettings.fogDensity = val;
		return this;
	}

	/// <summary>
	/// Start and end distances apply to linear fog; Density applies to the exponential modes.
	/// </summary>
	public FogMng Distance( float start, float end )
	{
		RenderSettings.fogStartDistance = start;
		RenderSettings.fogEndDistance = end;
		return this;
	}

	public FogMng Color( Color col )
	{
		RenderSettings.fogColor = col;
		return this;
	}

	public FogMng AmbientLight( Color col )
	{
		RenderSettings.ambientLight = col;
		return this;
	}
}
