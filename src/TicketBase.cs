/*
 * Draws a scratch-off layer over the screen and erases it wherever the pointer drags. Awake makes
 * a screen-sized copy of scratchFore. Update turns presses and drags into segments running from
 * the previous frame's point to the current one, Scratch clears pixels near each segment, and
 * OnGUI draws the edited texture. Scratching and its sound run only after
 * playerStatsScript.startGame is set.
 */
using UnityEngine;
using System.Collections;

public class TicketBase : MonoBehaviour {
	// the size of scratch pen width, height 
	public float scratchSize;
	// the scratch on texture
	public Texture scratchFore;
	private Rect ticketRect;
	private Rect scratchRect;
	private Vector2 preDrag;
	private Vector2 dragStart, dragEnd;
	private bool touched = false;
	private Texture2D scratchEdit;
	/// <summary>
	/// Screen-to-texture scale; at 1 the divisions below only round positions to whole pixels.
	/// </summary>
	private float ratio;

	public CheckIfScratcherDone checkScratcherScript;
	public PlayerStats playerStatsScript;

	void Awake()
	{
		ratio = 1;
		// Overrides any pen size set in the inspector.
		scratchSize = 100f;
		scratchRect = Camera.main.pixelRect;
		scratchEdit = Instantiate (scratchFore) as Texture2D;
		TextureScaler.Bilinear (scratchEdit, Camera.main.pixelWidth, Camera.main.pixelHeight);
	}

	// Update is called once per frame
	void Update () 
	{

		if (!playerStatsScript.startGame) {
			return;
		}

		if (Input.GetMouseButtonDown (0) && SoundController.instance.soundOn == 1) {
			SoundController.instance.PlaySingle2 (3);
		}

		// The scratch sound plays while the button is held and stops on release.
		if(!Input.GetMouseButton(0)){
			SoundController.instance.audio2.Stop ();
		}


		Vector2 mouse = Input.mousePosition;
		// Flips the mouse position to GUI coordinates (origin at top-left) for the scratchRect
		// test, and handleTouchDown flips it back for the texture. Example: screen height 1920 and
		// mouse y 300 give 1620 here and 300 again in the texture.
		mouse.y = Camera.main.pixelHeight - mouse.y;
		if (Input.GetKeyDown ("mouse 0")) {
			handleTouchDown (mouse);
		}
		if (Input.GetKey ("mouse 0")) {
			handleTouchMoved (mouse);
		}

		// Vector2.zero marks that no drag is active.
		if (Input.GetKeyUp ("mouse 0") && dragStart != Vector2.zero) {
			dragStart = dragEnd = Vector2.zero;
		}
		// The current point becomes the start of the next frame's segment, so fast drags leave a
		// connected stroke.
		preDrag = dragEnd;
	}

	void OnGUI()
	{
		if (!checkScratcherScript.fadeInScratcher) {
			GUI.DrawTexture(scratchRect,scratchEdit);
		}

		// Sets GUI.color fully transparent for GUI drawing that follows.
		if (checkScratcherScript.startBanner) {
			GUI.color = new Color (0, 0, 0, 0);
		}
	}

	void handleTouchDown(Vector2 mouse)
	{

		// A press outside the ticket area clears dragStart, so dragging from that press scratches
		// nothing.
		if (scratchRect.Contains(mouse))
		{
			if(!touched) 
			{
				touched = true;
			}
			dragStart = mouse - new Vector2(scratchRect.x, scratchRect.y);
			dragStart.y = scratchRect.height - dragStart.y;
			dragStart.x = Mathf.Round(dragStart.x / ratio);
			dragStart.y = Mathf.Round(dragStart.y / ratio);
			dragEnd = mouse - new Vector2(scratchRect.x, scratchRect.y);
			dragEnd.x = Mathf.Clamp (dragEnd.x, 0, scratchRect.width);
			dragEnd.y = scratchRect.height - Mathf.Clamp (dragEnd.y, 0, scratchRect.height);
			dragEnd.x = Mathf.Round (dragEnd.x / ratio);
			dragEnd.y = Mathf.Round (dragEnd.y / ratio);
		}
		else 
		{
			dragStart = Vector2.zero;
		}
	}

	void handleTouchMoved(Vector2 mouse)
	{
		if (dragStart == Vector2.zero || !touched) {
			return;
		}
		dragEnd = mouse - new Vector2(scratchRect.x, scratchRect.y);
		dragEnd.x = Mathf.Clamp (dragEnd.x, 0, scratchRect.width);
		dragEnd.y = scratchRect.height-Mathf.Clamp (dragEnd.y, 0, scratchRect.height);
		dragEnd.x = Mathf.Round (dragEnd.x / ratio);
		dragEnd.y = Mathf.Round (dragEnd.y / ratio);
		Scratch (dragEnd, preDrag);
	}

	void Scratch(Vector2 point1, Vector2 point2)
	{
		if (!touched) {
			return;
		}


		// On the first frame of a press, preDrag is still zero from the last release, so the
		// segment collapses to a single point and a dot is scratched.
		if(point2 == Vector2.zero) 
		{
			point2 = point1;
		}
		float half_scratch = scratchSize / 2;
		// Box around the segment, padded by half the pen size and clamped to the texture.
		float minY = Mathf.Clamp (Mathf.Min (point1.y, point2.y) - half_scratch, 0, scratchEdit.height);
		float minX = Mathf.Clamp (Mathf.Min (point1.x, point2.x) - half_scratch, 0, scratchEdit.width);
		float maxY = Mathf.Clamp (Mathf.Max (point1.y, point2.y) + half_scratch, 0, scratchEdit.height);
		float maxX = Mathf.Clamp (Mathf.Max (point1.x, point2.x) + half_scratch, 0, scratchEdit.width);
		int width = (int)(maxX - minX);
		int height = (int)(maxY - minY);
		float sqrMaxDst = scratchSize * scratchSize;

		Color[] pixels = scratchEdit.GetPixels ((int)minX, (int)minY, width, height, 0);
		Vector2 drawStart = new Vector2 (minX, minY);

		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				// Pixels that are already clear are skipped.
				if(pixels[y*width+x] == Color.clear)
					continue;
				Vector2 currentPos = new Vector2 (x, y) + drawStart;
				Vector2 pixelCenterPos = currentPos + new Vector2 (0.5f, 0.5f);
				float sqrDst = (pixelCenterPos - NearestPoint (point1, point2, pixelCenterPos)).sqrMagnitude;
				if(sqrDst > sqrMaxDst)
					continue;

				// Falloff is 360^-(d/scratchSize)^3. With size 100 it is 1 at d = 0, about 0.91 at
				// d = 25 and 0.5 near d = 49. Only values above 0.5 move a pixel toward clear, so
				// the visible stroke has a radius of about 49 pixels.
				sqrDst = Mathf.Clamp01(Mathf.Pow(360, -Mathf.Pow(Mathf.Sqrt(sqrDst) / scratchSize, 3)));
				pixels[y*width+x] = (sqrDst <= 0.5f) ? pixels[y*width+x] : Color.Lerp(pixels[y*width+x], Color.clear, sqrDst);
			}
		}
		// Apply uploads the changed pixels so the next OnGUI draw shows them.
		scratchEdit.SetPixels ((int)drawStart.x, (int)drawStart.y, width, height, pixels, 0);
		scratchEdit.Apply ();
	}

	Vector2 NearestPoint(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		Vector2 lineDirection = lineEnd - lineStart;
		if (lineDirection == Vector2.zero) {
			return lineStart;
		}
		Vector2 lineDirNormalized = lineDirection;
		lineDirNormalized.Normalize ();
		// Projects the point onto the segment, and clamping to [0, length] keeps the result
		// between the endpoints. Dividing by the unit vector's self dot product leaves the value
		// unchanged.
		float closestPoint = Vector2.Dot (point - lineStart, lineDirNormalized) / Vector2.Dot (lineDirNormalized, lineDirNormalized);
		return lineStart + Mathf.Clamp (closestPoint, 0.0f, lineDirection.magnitude) * lineDirNormalized;
	}

	IEnumerator OneSecDelay()
	{
		yield return new WaitForSeconds (1f);
	}
}
