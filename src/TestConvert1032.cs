/*
 * Converts between non-negative ints and base-32 strings over the alphabet code32, where a
 * character's index is its digit value; two OnGUI buttons log each direction for the inspector
 * fields.
 */
using System;
using SYVORIX;
using UnityEngine;

public class TestConvert1032: MonoBehaviour {
    public bool ifshow;
    public int base10;
    public string base32;
    private string code32 = "6B4ALXQ8CJYSNPTEUD73GMK9F5RWHZIV";
    
    void OnGUI()
    {
        if (ifshow)
        {
            if (GUILayout.Button("10To32"))    
            {
                Debug.Log(Base10To32(base10));
            }
            
            if (GUILayout.Button("32To10"))
            {
                Debug.Log(Base32To10(base32));
            }
        }
    }
    
    
    public string Base10To32(int n) {
        string ret = string.Empty;
        while(n>0){
            int r = n%32;
            n = n / 32;
            // Prepending puts the most significant digit first: 33 gives 1 then 1, so two copies
            // of code32[1].
            ret=code32[r]+ret;
        }
        // Zero never enters the loop, so it maps to code32[0].
        if(ret ==string.Empty){
            return code32[0].ToString();
        }
         
        return ret;
    }
    
    public int Base32To10(string n) {
        int n1=0;
        int i= n.Length-1;
        int p=1;
        int r=0;
        while(i>=0){
            r=code32.IndexOf(n[i]);
            if(r>0){
                n1+=r*p;
            }
            p*=32;
            i--;
        }
        return n1;
    }
  
}
