/*
 * Stores a position for each reel-grid cell in two camera spaces. One is the reel camera's world
 * point as given; the other is that point taken through screen space into the game camera's world.
 * Init must size both arrays before SetItem fills cells, and IsReady turns true once the last cell
 * has a non-zero game position. Callers read positions by space and get line end points that
 * overhang past the outer reels. They can also ask which camera winboxes render under, and move a
 * hierarchy between the two NGUI layers to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolPositionManager : MonoSingleton<SymbolPositionManager> {

	public enum E_CAMERA_SPACE
	{
		REELS,
		GAME
	}

	private Vector3[,] reelPositions;
	private Vector3[,] gamePositions;

	public Camera reelsCamera;
	public Camera gameCamera;

	private bool isReady;

	public bool IsReady
	{
		get{ return isReady; }
	}

	[Tooltip("Games in this list will render under the Reels Camera otherwise they render under the Game Camera")]
	[Header("Winbox Render Option")]
	[SerializeField]
	List<GlobalGameNames.GameNames> relocateWinboxesToReelsCamera = new List<GlobalGameNames.GameNames>(){ GlobalGameNames.GameNames.thor, GlobalGameNames.GameNames.aztec, GlobalGameNames.GameNames.bazaar, GlobalGameNames.GameNames.jeeves, GlobalGameNames.GameNames.hunter };
	public E_CAMERA_SPACE GetWinboxCameraSpace()
	{
		// Games listed in relocateWinboxesToReelsCamera use the reels space; every other game uses
		// the game camera.
		if(relocateWinboxesToReelsCamera.Contains(SlotsApp.game))
		{
			return E_CAMERA_SPACE.REELS;
		}
		return E_CAMERA_SPACE.GAME;
	}

	public void Init(int columnCount, int rowCount)
	{
		reelPositions = new Vector3[columnCount, rowCount];
		gamePositions = new Vector3[columnCount, rowCount];
	}

	public void SetItem(int column, int row, Vector3 worldPosition)
	{
		reelPositions[column, row] = worldPosition;

		Vector3 gamePosition = CalculateWorldToScreenSpace(reelsCamera, gameCamera, worldPosition);
		gamePositions[column, row] = gamePosition;
		// Each cell also gets a child named "point" with a GizmoPoint, placed at its game-space
		// position.
		GameObject item = NGUITools.AddChild(this.gameObject);
		item.name = "point";
		item.AddComponent<GizmoPoint>();
		item.transform.position = gamePosition;

		// Readiness is judged only by the last cell, for example [4,2] in a 5x3 grid. A mapped
		// position that is exactly Vector3.zero does not count.
		if (gamePositions[gamePositions.GetLength(0) - 1, gamePositions.GetLength(1) - 1] != Vector3.zero) {
			isReady = true;
		}
	}

	public Vector3 GetPosition(E_CAMERA_SPACE cameraSpace, int column, int row)
	{
		switch(cameraSpace)
		{
		case E_CAMERA_SPACE.REELS:
			return reelPositions[column, row];
		case E_CAMERA_SPACE.GAME:
			return gamePositions[column, row];
		default:
			return reelPositions[column, row];
		}
	}

	/// <summary>
	/// Columns below 0 clamp to 0 and shift left by extendLineDistance. Columns at or past
	/// numberOfReels clamp to the last reel and shift right. With 5 reels and the default 2, column
	/// 5 gives reel 4's position plus (2,0,0). The row is not clamped.
	/// </summary>
	public Vector3 GetLinePosition(int column, int row, float extendLineDistance = 2)
	{
		Vector3 extendLine = new Vector3(extendLineDistance,0,0);
		Vector3 lineOffset = Vector3.zero;
		if(column < 0)
		{
			column = 0;
			lineOffset = extendLine * -1;
		}
		else if(column >= MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels)
		{
			column = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfReels -1;
			lineOffset = extendLine;
		}
		return reelPositions[column, row] + lineOffset;
	}

	Vector3 CalculateWorldToScreenSpace(Camera fromCamera, Camera toCamera, Vector3 worldPoint)
	{
		// The screen point's z is its depth from fromCamera, and toCamera reuses that same depth
		// when converting back to world space.
		return toCamera.ScreenToWorldPoint(fromCamera.WorldToScreenPoint(worldPoint));
	}

	/// <summary>
	/// Sets the layer on t and every descendant, depth first: "NGUI2D_Reels" for reels space,
	/// "NGUI2D" otherwise.
	/// </summary>
	public void RecursivelyChangeLayer(E_CAMERA_SPACE cameraSpace, Transform t)
	{
		if(cameraSpace == E_CAMERA_SPACE.REELS)
		{
			t.gameObject.layer = LayerMask.NameToLayer("NGUI2D_Reels");
		}
		else
		{
			t.gameObject.layer = LayerMask.NameToLayer("NGUI2D");
		}

		if (t.childCount > 0) {
			foreach (Transform child in t) {
				RecursivelyChangeLayer(cameraSpace, child);
			}
		}
	}
}
