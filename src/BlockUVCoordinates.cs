/*
 * One block type's atlas rectangles, indexed by face as the mesh generator reads them: 0 the
 * sides, 1 the top, 2 the bottom.
 */
using UnityEngine;

public class BlockUVCoordinates
{
	private readonly Rect[] m_BlockFaceUvCoordinates = new Rect[3];

	public BlockUVCoordinates(Rect topUvCoordinates, Rect sideUvCoordinates, Rect bottomUvCoordinates)
	{
		m_BlockFaceUvCoordinates[0] = sideUvCoordinates;
		m_BlockFaceUvCoordinates[1] = topUvCoordinates;
		m_BlockFaceUvCoordinates[2] = bottomUvCoordinates;
	}

	public Rect[] BlockFaceUvCoordinates
	{
		get { return m_BlockFaceUvCoordinates; }
	}
}
