/*
 * Looks up assets by name in a wrapped AssetBundle, giving null when no bundle is held or the name
 * is absent.
 */
using UnityEngine;

public class ResIndexers
{
   private AssetBundle ABRes;

   private ResIndexers():this(null)
   {

   }
   public ResIndexers(AssetBundle abRes)
   {
       ABRes = abRes;
   }

   public Object this[string resName]
   {
       get {
           if (ABRes == null || !ABRes.Contains(resName)) { return null; }

           return ABRes.Load(resName);
       }
       
   }
}
