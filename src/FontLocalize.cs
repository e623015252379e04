/*
 * When the component starts, it points every dynamic UIFont in _Font at the Japanese or English
 * dynamic font that matches the starting language, then removes itself. Languages other than these
 * two leave the fonts unchanged.
 */
using UnityEngine;

public class FontLocalize : MonoBehaviour 
{
    public  UIFont[]  _Font;
    public  Font      _Japanese;
    public  Font      _English;

    void Init( NCLanguage language )
    {
        if ( null == _Font )                        return;
        // Both fonts must be assigned; otherwise nothing changes.
        if ( null == _Japanese || null == _English) return;

        if ( NCLanguage.Japanese == language )
        {
            this.SetFont( _Japanese );
        }
        else if ( NCLanguage.English == language )
        {
            this.SetFont( _English );
        }
    }

    void SetFont( Font dynamicFont )
    {
        foreach( UIFont font in _Font )
        {
            if ( null == font )
            {
                continue;
            }

            // Only dynamic UIFonts take a dynamicFont; bitmap fonts are skipped.
            if ( false == font.isDynamic )
            {
                continue;
            }
            font.dynamicFont = dynamicFont;
        }
    }

    
    void Start()
    {
        this.Init( Localization.instance.StartingLanguage );
        // Removes only this component, so the font swap runs once per instance.
        Destroy(this);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
