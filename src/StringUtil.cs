using UnityEngine;

public static class StringUtil
{
    //Wraps text by breaking on spaces
    //_charsPerLine: preferred line length
    //_forceWrap: if true, long words that don't fit on a line can be broken in the middle, if false the whole word is moved to the next line
    public static string lineWrap(string _str, int _charsPerLine, bool _forceWrap)
    {
        // Strings shorter than the line length are returned unchanged; a null string throws here.
        if(_str.Length < _charsPerLine) return _str;
       
        //Loop through string
        string str = string.Empty;
        string tempStr = string.Empty;
        
        int itt = 0;
        int len = 0;
        bool movedToNextLine = false;
        while(itt < _str.Length)
        {
            //Add until string is long enough to split
            tempStr += _str[itt];
            // len counts characters on the current line, including ones still held in tempStr.
            ++len;
            
            //If we find a space, append to string
            if(_str[itt] == ' ')
            {
                str += tempStr;
                tempStr = string.Empty;
                movedToNextLine = false;
            }
            //if we find a break we do the same as above, but reset the length of the split
            else if(_str[itt] == '\n')
            {
                str += tempStr;
                tempStr = string.Empty;
                len = 0;
            }
            
            //Check if length has been reached and we should split
            if(len >= _charsPerLine)
            {
                //If the current word has not been moved yet, move it to the next line
                if(!movedToNextLine)
                {
                    // Example: width 10, "hello world" breaks before "world" and gives "hello
                    // \nworld".
                    str += '\n';
                    len = tempStr.Length; //This is correct since first character is index 0
                    movedToNextLine = true;
                }
                //If the word still doesn't fit and "_forceWrap" has been set, just split
                else if(_forceWrap)
                {
                    str += tempStr + '\n';
                    tempStr = string.Empty;
                    movedToNextLine = true;
                    len = 0;
                }
            }
            
            ++itt;
        }
        
        // Appends whatever is still held after the last space.
        str += tempStr;
        
        return str;
    }
}
