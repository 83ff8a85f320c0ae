/*
 * Toggles a DF-GUI window on click by fading its opacity over 0.33 seconds. The busy flag makes
 * clicks during a fade do nothing. A hidden window stays IsVisible with opacity 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowMenuWindow : MonoBehaviour
{
  private bool busy = false;
  private bool isVisible = false;
  public dfControl menuWindow;

  void OnEnable()
  {
     busy = false;
     menuWindow.IsVisible = false;
  }

  void OnClick()
  {
    if (busy)
      return;

    StopAllCoroutines();

    if (!isVisible)
    {
      StartCoroutine( showWindow(menuWindow) );
    }
    else
    {
      StartCoroutine( hideWindow(menuWindow) );
    }
  }

  private IEnumerator hideWindow( dfControl window )
  {
    busy = true;
    isVisible = false;
    // Kept visible so the fade-out can be seen; the window ends transparent rather than hidden.
    window.IsVisible = true;
    window.GetManager().BringToFront( window );

    dfAnimatedFloat opacity = new dfAnimatedFloat( 1, 0, 0.33f );
    // dfAnimatedFloat gives its current value as time passes. The loop stops near 0 and snaps to
    // the exact end value.
    while( opacity > 0.05f )
    {
      window.Opacity = opacity;
      yield return null;
    }
    window.Opacity = 0;
    busy = false;
  }

  private IEnumerator showWindow( dfControl window )
  {
    isVisible = true;
    busy = true;
    window.IsVisible = true;
    window.GetManager().BringToFront( window );

    dfAnimatedFloat opacity = new dfAnimatedFloat( 0, 1, 0.33f );
    while( opacity < 0.95f )
    {
      window.Opacity = opacity;
      yield return null;
    }
    window.Opacity = 1;
    busy = false;
    isVisible = true;
  }
}
