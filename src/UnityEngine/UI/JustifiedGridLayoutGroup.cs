using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// A layout which calculates the cell size based on the given constraint
    /// and then justifies the rows and lines so that the last row lines up
    /// with the other rows.
    /// </summary>
    public class JustifiedGridLayoutGroup : GridLayoutGroup
    {
        /// <summary>
        /// Lays out like GridLayoutGroup, but the last partial row gets its own alignment offset,
        /// so it is aligned by itself and not against the full rows.
        /// </summary>
        protected JustifiedGridLayoutGroup() { }

        /// <summary>
        /// Called by the layout system to calculate the horizontal layout size.
        /// Also see ILayoutElement
        /// </summary>
        public override void SetLayoutHorizontal()
        {
            // The horizontal pass only anchors and sizes the children; all positions are set in
            // the vertical pass.
            SetCellsAlongAxis(0);
        }

        /// <summary>
        /// Called by the layout system to calculate the vertical layout size.
        /// Also see ILayoutElement
        /// </summary>
        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        /// <summary>
        /// Called to actually set the position of the cells when all the calculations are done.
        /// </summary>
        /// <param name="axis"></param>
        private void SetCellsAlongAxis(int axis)
        {
            if (axis == 0)
            {
                // Only set the sizes horizontally (vertical sizes made in SetCellsAlongAxis(1)).
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform rect = rectChildren[i];
                    m_Tracker.Add(this, rect, DrivenTransformProperties.Anchors |
                        DrivenTransformProperties.AnchoredPosition |
                        DrivenTransformProperties.SizeDelta);

                    // Anchored top-left, which SetChildAlongAxis offsets are measured from.
                    rect.anchorMin = Vector2.up;
                    rect.anchorMax = Vector2.up;
                    rect.sizeDelta = cellSize;
                }
                // Positions need both axes' sizes, so they wait for the vertical pass.
                return;
            }

            float width = rectTransform.rect.size.x;
            float height = rectTransform.rect.size.y;

            int cellCountX = 1;
            int cellCountY = 1;

            if (m_Constraint == Constraint.FixedColumnCount)
            {
                cellCountX = m_ConstraintCount;
                // The 0.001 keeps an exact division from rounding up: 8 children in 4 columns
                // gives 2 rows, not 3.
                cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                cellCountY = m_ConstraintCount;
                cellCountX = Mathf.CeilToInt(rectChildren.Count / (float)cellCountY - 0.001f);
            }
            else
            {
                // A zero or negative step fits unlimited cells, so the count is capped at
                // int.MaxValue.
                if (cellSize.x + spacing.x <= 0)
                    cellCountX = int.MaxValue;
                else
                    cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

                if (cellSize.y + spacing.y <= 0)
                    cellCountY = int.MaxValue;
                else
                    cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
            }

            // startCorner is decoded as bit 0 = right side and bit 1 = bottom side.
            int cornerX = (int)startCorner % 2;
            int cornerY = (int)startCorner / 2;
            int cellsPerMainAxis, actualCellCountX, actualCellCountY;
            Vector2 requiredSpace, startOffset;

            if (startAxis == Axis.Horizontal)
            {
                cellsPerMainAxis = cellCountX;
                actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
                actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
                // The width of the partial last row only: 7 children in rows of 3 leave 1, so 50
                // wide with cell 50. When the count divides evenly the remainder is 0 and the
                // width becomes -spacing.
                requiredSpace = new Vector2(
                    rectChildren.Count % cellsPerMainAxis * cellSize.x + ((rectChildren.Count % cellsPerMainAxis) - 1) * spacing.x,
                    actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
                );
                startOffset = new Vector2(
                    GetStartOffset(0, requiredSpace.x),
                    GetStartOffset(1, requiredSpace.y)
                );
            }
            else
            {
                cellsPerMainAxis = cellCountY;
                actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
                actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
                requiredSpace = new Vector2(
                    actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                    rectChildren.Count % cellsPerMainAxis * cellSize.y + (rectChildren.Count % cellsPerMainAxis - 1) * spacing.y
                );
                startOffset = new Vector2(
                    GetStartOffset(0, requiredSpace.x),
                    GetStartOffset(1, requiredSpace.y)
                );
            }

            // also calculate the offset for a full row
            Vector2 fullRowSpace = new Vector2(
                    actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                    actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
            );
            // Full rows are aligned as a block of actualCellCountX by actualCellCountY cells.
            Vector2 fullRowOffset = new Vector2(
                GetStartOffset(0, fullRowSpace.x),
                GetStartOffset(1, fullRowSpace.y)
            );

            for (int i = 0; i < rectChildren.Count; i++)
            {
                int positionX;
                int positionY;
                if (startAxis == Axis.Horizontal)
                {
                    positionX = i % cellsPerMainAxis;
                    positionY = i / cellsPerMainAxis;
                }
                else
                {
                    positionX = i / cellsPerMainAxis;
                    positionY = i % cellsPerMainAxis;
                }

                // find out if we're in the last row
                int numCellsInLastRow = rectChildren.Count % cellsPerMainAxis;
                // True for the trailing count % cellsPerMainAxis children. With an exact fit this
                // count is 0, so no child is in the last row.
                bool lastRow = (rectChildren.Count - i) <= numCellsInLastRow;
                // Mirrors indices for right or bottom start corners, using the clamped cell
                // counts; a last-row cell is mirrored along the main axis within the last row.
                if (cornerX == 1)
                    positionX = (lastRow && startAxis == Axis.Horizontal ? numCellsInLastRow : actualCellCountX) - 1 - positionX;
                if (cornerY == 1)
                    positionY = (lastRow && startAxis == Axis.Vertical ? numCellsInLastRow : actualCellCountY) - 1 - positionY;
                // A single row is never treated as partial, so fewer children than one row still
                // use the full-row offset.
                if (rectChildren.Count <= cellsPerMainAxis || !lastRow)
                {
                    // we're not in the last row, so use the full row offset
                    SetChildAlongAxis(rectChildren[i], 0, fullRowOffset.x + (cellSize[0] + spacing[0]) * positionX, cellSize[0]);
                    SetChildAlongAxis(rectChildren[i], 1, fullRowOffset.y + (cellSize[1] + spacing[1]) * positionY, cellSize[1]);
                }
                else
                {
                    // we are in the last row, so use the offset of the partial row
                    SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellSize[0] + spacing[0]) * positionX, cellSize[0]);
                    SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellSize[1] + spacing[1]) * positionY, cellSize[1]);
                }
            }
        }
    }
}
