// Stands in for the Unity player's touch input: a drag over the letter pan.
namespace Player
{
    public partial class GamePlayer
    {
        // drag LETTERS: press the pan letter showing the first letter, move over the others, release.
        string Drag(string letters)
        {
            return "drag: not yet\n";
        }
    }
}
