/*
 * Draws an editor-only reference grid as gizmos in this object's local space, offset by
 * grid_offset and scaled by grid_scale.
 */
using UnityEngine;

public class DrawGrid : MonoBehaviour {

	public float grid_scale = 1f;

	public int min_x = -15;
	public int min_y = -15;
	public int max_x = 15;
	public int max_y = 15;

	public Vector3 grid_offset = Vector3.zero;

	public int major_lines = 5;

	public Color line_color = new Color (0.5f, 0.5f, 0.5f, 1f);

	public void OnDrawGizmos () {
		
		Gizmos.matrix = transform.localToWorldMatrix;

		Color light_line_color = new Color(line_color.r, line_color.g, line_color.b, line_color.a * 0.25f);

		Color minor_color = Color.Lerp (Color.white, line_color, 0.75f);
        
        
		// Draws a vertical line for every integer x from min_x to max_x inclusive. Multiples of
		// major_lines use line_color (with 5: -15, -10, ... 15) and the others use minor_color.
		// The x=0 axis is forced to minor_color.
		for (int x = min_x; x < max_x+1; x++) {
            
            Gizmos.color = (x % major_lines == 0) ? line_color : minor_color;

            if(x == 0)
                Gizmos.color = minor_color;

			Vector3 pos = new Vector3 (x, min_y, 0) * grid_scale;
			Vector3 dest = new Vector3 (x, max_y, 0) * grid_scale;
			Gizmos.DrawLine (grid_offset + pos, grid_offset + dest);
		}

		for (int y = min_y; y < max_y+1; y++) {
			
            // Horizontal lines that are not major use light_line_color, which is the base colour
            // at a quarter of its alpha, unlike the vertical lines.
            Gizmos.color = (y % major_lines == 0) ? line_color : light_line_color;
            if(y == 0)
                Gizmos.color = minor_color;

			Vector3 pos = new Vector3 (min_x, y, 0) * grid_scale;
			Vector3 dest = new Vector3 (max_x, y, 0) * grid_scale;
			Gizmos.DrawLine(grid_offset + pos, grid_offset + dest);
		}
	}

}
