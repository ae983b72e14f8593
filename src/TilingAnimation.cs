using UnityEngine;

public class TilingAnimation : MonoBehaviour
{
	public _TileOffset _OffsetAxis;
	public float _Speed;
	public float _TilingOffset = 1f;
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		
		// The offset wraps between 2 and 4. The decreasing modes reset to 4 once below 2, and
		// the increasing modes reset to 2 once above 4.
		if (_OffsetAxis == _TileOffset.X_Dec) {		
			if (_TilingOffset >= 2) {
				_TilingOffset -= _Speed * Time.deltaTime;
				// Accessing renderer.material creates a per-object material instance, so this
				// object scrolls on its own.
				GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (_TilingOffset, 1f);
			} else {
				_TilingOffset = 4f;
			}

		} else if (_OffsetAxis == _TileOffset.Y_Inc) {
			if (_TilingOffset <= 4) {
				_TilingOffset += _Speed * Time.deltaTime;
				GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (1, _TilingOffset);
			} else {
				_TilingOffset = 2f;
			}
		} else if (_OffsetAxis == _TileOffset.X_Inc) {
			if (_TilingOffset <= 4) {
				_TilingOffset += _Speed * Time.deltaTime;
				GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (_TilingOffset, 1f);
			} else {
				_TilingOffset = 2f;
			}
		} else if (_OffsetAxis == _TileOffset.Y_Dec) {		
			if (_TilingOffset >= 2) {
				_TilingOffset -= _Speed * Time.deltaTime;
				GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (1, _TilingOffset);
			} else {
				_TilingOffset = 4f;
			}
		}
	}
}
