/*
 * Simulates a water strip of 100 spring-driven columns and draws it as quads rising from the
 * bottom of the screen. FixedUpdate steps each column toward its target height, then spreads
 * height differences to neighbours. Update rewrites vertex heights and scrolls UVs with the frog's
 * speed. Splash, GetWaveAngle, GetHeightDiff and Displace index the column list, which Start fills
 * and sizes via Scale, so they rely on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Water : MonoBehaviour
{
	public class WaterColumn
	{
		public float TargetHeight;
		public float Height;
		public float Speed;
		
		public WaterColumn(float height, float targetHeight, float speed, int columnCount, int index)
		{
			Height = height;
			TargetHeight = targetHeight;
			Speed = speed;
		}

		/// <summary>
		/// Damped spring: speed gains tension times the gap to the target, loses a dampening share
		/// of itself, then height moves 1.5 times the speed. With both at 1, a resting column 10
		/// below target gets speed 10 and rises 15, overshooting.
		/// </summary>
		public void Update(float dampening, float tension)
		{
			float x = TargetHeight - Height;
			Speed += tension * x - Speed * dampening;
			Height += Speed * 1.5f;
		}
	}
	
	List<WaterColumn> columns = new List<WaterColumn>();
	const float Height = 190;
	const int ColumnCount = 100;
	public float Tension = 1f;
	public float Dampening = 1f;
	public float Spread = 10;
	/// <summary>
	/// Neighbour pulls from the current FixedUpdate, held so heights can be shifted after every
	/// pull is known.
	/// </summary>
	float[] lDeltas = new float[ColumnCount];
	float[] rDeltas = new float[ColumnCount];
	
	public IngameTheme.eIngameThemeType themeType;
	
	float Scale;
	float screenLeft;
	float screenBottom;
	
	Frog froggy;
	
	
	void Awake()
	{
		mf = GetComponent<MeshFilter>();
		if (mf != null)
			mf.sharedMesh = new Mesh();
	}

	void Start()
	{
		froggy = Gamelogic.Instance.Froggy;
		
		// Equal to minus the width, so the strip begins one width left of centre; Scale then makes
		// 99 gaps span about two widths.
		screenLeft = -GfxSettings.Instance().GetScreenWidth() * 2 / 2;
		screenBottom = -240;
		
		Scale = (GfxSettings.Instance().GetScreenWidth() * 2) / (ColumnCount - 1);
		
		for (int c = 0; c < ColumnCount; c++)
			columns.Add(new WaterColumn(Height, Height, 0, ColumnCount, c));
	}
	
	
	Vector3[] verts = new Vector3[ColumnCount * 4];
	int[] tri = new int[ColumnCount * 6];
	Vector2[] uv = new Vector2[ColumnCount * 4];
	Vector3[] normals = new Vector3[ColumnCount * 4];
	bool isFirstDraw = true;

	void FixedUpdate()
	{
		foreach (WaterColumn c in columns)
		{
			c.Update(Dampening,	Tension);
		}
		
		// columns pull on their neighbours

		for (int c = 0; c < ColumnCount; c++)
		{
			if (c > 0)
			{
				lDeltas[c] = Spread * (columns[c].Height - columns[c - 1].Height);
				columns[c - 1].Speed += lDeltas[c];
			}
			if (c < (ColumnCount - 1))
			{
				rDeltas[c] = Spread * (columns[c].Height - columns[c + 1].Height);
				columns[c + 1].Speed += rDeltas[c];
			}
		}
		// Heights shift only after all deltas exist, so every delta in this pass comes from the
		// same pre-pass heights; speeds above change in place.
		for (int c = 0; c < ColumnCount; c++)
		{
			if (c > 0)
				columns[c - 1].Height += lDeltas[c];
			if (c < (ColumnCount - 1))
				columns[c + 1].Height += rDeltas[c];
		}
	}
	
	float uv_offset = 0;
	
	int nVertices = 0;
	
	// Update is called once per frame
	void Update ()
	{
		if (mf == null)
			return;
		
		uv_offset += froggy.GetSpeed() * 0.01f * (Time.deltaTime);
		
		float uvScroll = Time.timeSinceLevelLoad * 0.005f;
		
		
		// Each quad joins column c-1 to column c, so the loop starts at 1; quad c takes vertices
		// c*4 to c*4+3, as its triangles and UVs do, and the slots of quad 0 stay unused.
		nVertices = 4;
		for (int c = 1; c < ColumnCount; c++)
		{
			
			
			verts[nVertices++] = new Vector3(screenLeft + ((c - 1) * Scale), screenBottom + columns[c - 1].Height, 0);
			verts[nVertices++] = new Vector3(screenLeft + ((c + 0) * Scale), screenBottom + columns[c + 0].Height, 0);
			verts[nVertices++] = new Vector3(screenLeft + ((c + 0) * Scale), screenBottom, 0);
			verts[nVertices++] = new Vector3(screenLeft + ((c - 1) * Scale), screenBottom, 0);

			float u1 = (float)c / 100.0f + uvScroll;
			u1 -= (int)u1;
			
			float u2 = (float)(c + 1) / 100.0f + uvScroll;
			u2 -= (int)u2;
			u1 *= 2f;
			u2 *= 2f;
			
			// u wraps into 0 to 1, then doubles. When the wrap falls inside a quad, u1 exceeds u2.
			// For example, uvScroll 0.5 and c 49 give u1 1.98 and u2 0, so u1 becomes 0.
			if (u1 > u2)
				u1 = 0;
			
			
			// Column height over the rest height of 190, capped at 1. It reaches uv only on the
			// first draw; later frames change just u.
			float v = Mathf.Min(columns[c].Height / Height, 1);

			// 6 indices per quad that is being drawn
			if (isFirstDraw)
			{
				tri[c * 6 + 0] = (c * 4) + 0;
				tri[c * 6 + 1] = (c * 4) + 1;
				tri[c * 6 + 2] = (c * 4) + 2;

				tri[c * 6 + 3] = (c * 4) + 0;
				tri[c * 6 + 4] = (c * 4) + 2;
				tri[c * 6 + 5] = (c * 4) + 3;
				
				normals[c * 4 + 0] = normals[c * 4 + 1] = normals[c * 4 + 2] = normals[c * 4 + 3] = -Vector3.forward;
				
				uv[c * 4 + 0] = new Vector2(u1 + uv_offset, v);
				uv[c * 4 + 1] = new Vector2(u2 + uv_offset, v);
				uv[c * 4 + 2] = new Vector2(u2 + uv_offset, 0);
				uv[c * 4 + 3] = new Vector2(u1 + uv_offset, 0);
			}
			else
			{
				uv[c * 4 + 0].x = u1 + uv_offset;
				uv[c * 4 + 1].x = u2 + uv_offset;
				uv[c * 4 + 2].x = u2 + uv_offset;
				uv[c * 4 + 3].x = u1 + uv_offset;
			}
		}
		
		mf.sharedMesh.vertices = verts;
		mf.sharedMesh.uv = uv;

		if (isFirstDraw)
		{
			mf.sharedMesh.triangles = tri;
			mf.sharedMesh.normals = normals;
			isFirstDraw = false;
		}
	}
	
	
	float displaceAmount;
	public float GetWaveAngle(float xPositionFromCenter)
	{
		if (columns.Count ==0)
		{
			return 0;
		}
		
		// Maps an offset from centre to a column: with Scale 10 the strip measures 1000, so offset
		// 0 gives r 500 and column 50.
		float r = ((ColumnCount * Scale) * 0.5f) + xPositionFromCenter;
		int i = (int)Mathf.Clamp(r / Scale, 0, ColumnCount - 1);
		
		float heightDiff = columns[i].Height - columns[Mathf.Max(0, i - 1)].Height;
		float angle = heightDiff * 4;
		return angle;
	}
	public float GetHeightDiff(float xPositionFromCenter)
	{
		if (columns.Count ==0)
		{
			return 0;
		}
		float r = ((ColumnCount * Scale) * 0.5f) + xPositionFromCenter;
		int i = (int)Mathf.Clamp(r / Scale, 0, ColumnCount - 1);
		
		i = Mathf.Max(0, Mathf.Min(ColumnCount - 1, i));
		
		return columns[i].Height - columns[i].TargetHeight;
	}
	
	private MeshFilter mf;
	
	public void Displace(float amount)
	{
		// Only 15% of amount accumulates. Each whole Scale moves the first column to the end,
		// copying the last column's height and speed, and the remainder stays. For example, 25
		// with Scale 10 makes two moves and leaves 5. Negative amounts never move columns.
		displaceAmount += amount * 0.15f;
		
		if (displaceAmount < Scale)
			return;
		int n = (int)(displaceAmount / Scale);
		for (int c = 0; c < n; c++)
		{
			WaterColumn col = columns[0];
			col.Speed = columns[ColumnCount - 1].Speed;
			col.Height = columns[ColumnCount - 1].Height;
			
			columns.RemoveAt(0);
			columns.Insert(99, col);
			
			displaceAmount -= Scale;
		}
	}
	
	public void Splash(float xPositionFromCenter , float speed)
	{
		if (speed > 50)
			speed = 50;
		
		float r = ((ColumnCount * Scale) * 0.5f) + xPositionFromCenter;
		Splash((int)Mathf.Clamp(r / Scale, 0, ColumnCount - 1), speed);
	}
	
	public void Splash(int index, float speed)
	{
		if (columns.Count == 0)
			return;
		
		speed *= 0.3f;
		
		// Sets columns index-2 to index+1 (at most 98) to negative speed, pushing them down. Speed
		// 50 becomes -15, and for index 50 this covers 48 to 51.
		for (int c = Mathf.Max(0, index - 2); c < Mathf.Min(99, index + 2); c++)
		{
			columns[c].Speed = -speed;
		}
	}
}
