// Stands in for the Unity player's touch input: a drag over the letter pan, and the board as the screen shows it.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
    public partial class GamePlayer
    {
        // drag LETTERS: press the pan letter showing the first letter, move over the others, release. A letter
        // named again goes to a pan letter not passed yet if there is one, else back to one passed.
        string Drag(string letters)
        {
            if (Pan.instance == null || !Pan.instance.gameObject.activeInHierarchy)
                return "drag: no pan on screen\n";
            List<LetterText> pan = Pan.instance.letterTexts, path = new List<LetterText>();
            foreach (char c in letters.ToUpper())
            {
                LetterText letter = pan.FirstOrDefault(x => x.Text.text.ToUpper() == c.ToString() && !path.Contains(x))
                    ?? pan.FirstOrDefault(x => x.Text.text.ToUpper() == c.ToString());
                if (letter == null)
                    return "drag: no " + c + " on the pan\n";
                path.Add(letter);
            }
            foreach (LetterText letter in path)
            {
                EngineHost.SetMouse(true, letter.transform.position);
                Frame();
            }
            EngineHost.SetMouse(false, path[path.Count - 1].transform.position);
            Frame();
            return "";
        }

        // The grid row by row (a hidden cell is '_'), the pan letters clockwise from the top (one a tutorial masks
        // in lower case) and, in the daily puzzle, the cells where bees wait (col&row) and the bee slots filled.
        static string Board()
        {
            PlayUI ui = UIManager.Instance.DicUI[UIManager.Instance.PlayUIName] as PlayUI;
            Dictionary<int, string> cells = new Dictionary<int, string>();
            int cols = 0, rows = 0;
            foreach (LineWord line in ui.lines)
                foreach (Cell cell in line.cells)
                {
                    cells[cell.getCacheIndex()] = string.IsNullOrEmpty(cell.letterText.text) ? "_" : cell.letterText.text;
                    cols = Mathf.Max(cols, cell.getColIndex() + 1);
                    rows = Mathf.Max(rows, cell.getRowIndex() + 1);
                }
            StringBuilder sb = new StringBuilder();
            for (int row = 0; row < rows; row++)
            {
                sb.Append("board: ");
                for (int col = 0; col < cols; col++)
                    sb.Append(cells.TryGetValue(col * 100 + row, out string c) ? c : " ");
                sb.AppendLine();
            }
            IEnumerable<LetterText> letters = Pan.instance.letterTexts.OrderBy(x => Clockwise(x.transform.localPosition));
            sb.AppendLine("pan: " + string.Join(" ", letters.Select(x => x.ShowMask ? x.Text.text.ToLower() : x.Text.text)));
            if (ui.mIsDaily)
            {
                IEnumerable<Cell> waiting = ui.lines.SelectMany(x => x.cells).Distinct()
                    .Where(x => x.dailyTouchState == Cell.TouchState_NotYet && x.BeeAni.gameObject.activeSelf);
                int caught = ui.BeeManagerScript.ListBeeItem.Count(x => x.item.activeInHierarchy);
                sb.AppendLine("bees: waiting " + string.Join(" ", waiting.Select(x => x.getColIndex() + "&" + x.getRowIndex())) + ", caught " + caught);
            }
            return sb.ToString();
        }

        static float Clockwise(Vector3 p)
        {
            // The top letter may lie a rounding error left of the centre line.
            float angle = (float)System.Math.Atan2(p.x, p.y);
            return angle < -0.001f ? angle + 2 * (float)System.Math.PI : angle;
        }
    }
}
