// Stand-in for NGUI (not the real library): UISlider, a progress bar the player can drag.
public class UISlider : UIProgressBar
{
}
