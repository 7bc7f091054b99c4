using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;


/// <summary>
/// AssemblyKeyProvider works out a 64-bit value from the assembly's public key token, its simple
/// name and metadata tokens of its nested types, and keeps it only in encrypted form. GetKey
/// computes the value once and, on later calls, decrypts the stored copy.
/// </summary>
internal static class AssemblyKeyProvider
{
 /// <summary>
 /// The constructor stores an encrypted zero, so Decrypt gives 0 until GetKey has stored a real
 /// key. GetKey reads that 0 as "not computed yet". The same object is also the lock for the
 /// computation.
 /// </summary>
 private static AssemblyKeyProvider.TeaCipher keyStore=new AssemblyKeyProvider.TeaCipher();
 /// <summary>
 /// NoInlining keeps this method as its own stack frame, so GetCallingAssembly and the fixed frame
 /// depth in IsCallerInAssembly see the real caller.
 /// </summary>
 [MethodImpl(MethodImplOptions.NoInlining)]
 internal static long GetKey()
 {
  // Callers from another assembly, or whose stack check fails, get 0 and nothing is computed or
  // stored.
  if(Assembly.GetCallingAssembly()!=typeof(AssemblyKeyProvider).Assembly||!IsTrustedCaller())
  {
   return 0L;
  }
  long key;
  // The lock makes concurrent first callers take turns, so only one of them hashes and stores the
  // key while the others then decrypt it.
  lock(keyStore)
  {
   key=keyStore.Decrypt();
   if(key==0L)
   {
    Assembly assembly=Assembly.GetExecutingAssembly();
    List<byte> bytes=new List<byte>();
    AssemblyName assemblyName;
    try
    {
     // GetName can throw in some load contexts, so the name is rebuilt from FullName instead.
     assemblyName=assembly.GetName();
    }
    catch
    {
     assemblyName=new AssemblyName(assembly.FullName);
    }
    byte[] token=assemblyName.GetPublicKeyToken();
    // An empty token is treated like no token, so an unsigned assembly adds no token bytes to the
    // hash input.
    if(token!=null&&token.Length==0)
    {
     token=null;
    }
    if(token!=null)
    {
     bytes.AddRange(token);
    }
    bytes.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));
    int typeToken=GetToken(typeof(AssemblyKeyProvider));
    int moduleSeed=ModuleSeedProvider.ComputeModuleSeed();
    // The two 32-bit values are appended as 8 interleaved bytes, in this order: type byte 3, seed
    // byte 2, type byte 1, seed byte 0, type byte 2, seed byte 1, type byte 0, seed byte 3.
    // Changing this order changes the key.
    bytes.Add((byte)(typeToken>>24));
    bytes.Add((byte)(moduleSeed>>16));
    bytes.Add((byte)(typeToken>>8));
    bytes.Add((byte)moduleSeed);
    bytes.Add((byte)(typeToken>>16));
    bytes.Add((byte)(moduleSeed>>8));
    bytes.Add((byte)typeToken);
    bytes.Add((byte)(moduleSeed>>24));
    int count=bytes.Count;
    ulong hash=0UL;
    int index;
    // Each byte is added, then mixed with a left shift of 20 and a right shift of 12. The buffer
    // byte is zeroed as soon as it has been used.
    for(index=0;index!=count;index++)
    {
     hash+=bytes[index];
     hash+=hash<<20;
     hash^=hash>>12;
     bytes[index]=(byte)0;
    }
    // The final shifts spread the last bytes' influence across all 64 bits before the value is
    // XORed with a constant and stored.
    hash+=hash<<6;
    hash^=hash>>22;
    hash+=hash<<30;
    key=(long)hash;
    key^=4716278543761723882L;
    keyStore.Encrypt(key);
   }
  }
  return key;
 }
 [MethodImpl(MethodImplOptions.NoInlining)]
 private static bool IsTrustedCaller()
 {
  // IsTrustedCaller only forwards to IsCallerInAssembly. Being one more non-inlined frame is part
  // of the depth count that method relies on.
  if(!IsCallerInAssembly())
  {
   return false;
  }
  return true;
 }
 [MethodImpl(MethodImplOptions.NoInlining)]
 private static bool IsCallerInAssembly()
 {
  StackTrace stackTrace=new StackTrace();
  // Frame 0 is IsCallerInAssembly, frame 1 is IsTrustedCaller, frame 2 is GetKey, Decrypt or
  // Encrypt, and frame 3 is whoever called that method. The count only holds while all of these
  // stay NoInlining.
  StackFrame frame=stackTrace.GetFrame(3);
  MethodBase method;
  method=frame==null?null:frame.GetMethod();
  Type declaringType=method==null?null:method.DeclaringType;
  // The check fails when frame 3 has no method or no declaring type, when its declaring type is
  // RuntimeMethodHandle, or when it belongs to another assembly.
  if(declaringType==typeof(System.RuntimeMethodHandle))
  {
   return false;
  }
  if(declaringType==null)
  {
   return false;
  }
  if(declaringType.Assembly!=typeof(AssemblyKeyProvider).Assembly)
  {
   return false;
  }
  return true;
 }
 /// <summary>
 /// A type's metadata token is fixed for a given build of the assembly, so every seed built from
 /// these tokens repeats from run to run of the same build.
 /// </summary>
 private static int GetToken(Type type)
 {
  return type.MetadataToken;
 }
 
 private sealed class ModuleSeedProvider
 {
 #pragma warning disable 649
  /// <summary>
  /// The seed methods call one another in a fixed chain with no cycle: Module calls Runtime,
  /// Runtime calls Assembly, Assembly calls Caller and Type, Caller calls Type, and Type calls
  /// Handle, which only reads tokens.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int ComputeModuleSeed()
  {
   return SeedMixer.Fold(SeedMixer.Blend(AssemblyKeyProvider.GetToken(typeof(TypeSeedProvider)),SeedMixer.Fold(AssemblyKeyProvider.GetToken(typeof(ModuleSeedProvider)),AssemblyKeyProvider.GetToken(typeof(AssemblySeedProvider)))),RuntimeSeedProvider.ComputeRuntimeSeed());
  }
 #pragma warning restore 649
 }
 
 /// <summary>
 /// TeaCipher holds one 64-bit value as two ints scrambled by 32 XTEA-shaped rounds. It keeps only
 /// the scrambled halves, and rebuilds its round key from constant expressions on each call,
 /// zeroing it afterwards.
 /// </summary>
 private sealed class TeaCipher
 {
  private int low;
  private int high;
  internal TeaCipher()
  {
   Encrypt(0L);
  }
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal long Decrypt()
  {
   // A caller from another assembly, or one failing the stack check, gets a fixed nonzero constant
   // instead of the stored value.
   if(Assembly.GetCallingAssembly()!=typeof(TeaCipher).Assembly)
   {
    return 2918384L;
   }
   if(!IsTrustedCaller())
   {
    return 2918384L;
   }
   int[] key=new int[4];
   // unchecked lets these constant expressions wrap instead of being rejected at compile time.
   key[3]=~unchecked(-(-~~-(-~~-~-426294495)));
   key[1]=unchecked(-~~-~-~-~-1645475432);
   key[2]=~unchecked(-(-~-~-~~-~-581239627));
   key[0]=unchecked(-~-~~-(-~~-1919984263));
   int v0=low;
   int v1=high;
   int delta=unchecked(-~~-(-~-~-~~1640531529));
   int sum=unchecked(-~-~~-(-~-~~957401314));
   int round;
   // This loop runs Encrypt's rounds in reverse: each round undoes v1 first and then v0, stepping
   // sum down by delta.
   for(round=0;round!=32;round++)
   {
    // Because these are signed ints, >> is an arithmetic shift.
    v1-=(v0<<4^v0>>5)+v0^sum+key[sum>>11&3];
    sum-=delta;
    v0-=(v1<<4^v1>>5)+v1^sum+key[sum&3];
   }
   int index;
   for(index=0;index!=4;index++)
   {
    key[index]=0;
   }
   // v1 becomes the high half. The uint cast keeps v0 from sign-extending over those bits.
   ulong result=(ulong)v1<<32;
   result|=(uint)v0;
   return (long)result;
  }
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal void Encrypt(long value)
  {
   if(Assembly.GetCallingAssembly()!=typeof(TeaCipher).Assembly)
   {
    return;
   }
   if(!IsTrustedCaller())
   {
    return;
   }
   int[] key=new int[4];
   key[1]=~unchecked(-(-~-~~-(-~~-1645475429)));
   key[0]=unchecked(-~-~-~~-~-1919984263);
   key[2]=unchecked(-~-~-~~-(-~~-581239625));
   key[3]=unchecked(-~~-(-~-~~-426294492));
   int delta=~unchecked(-(-~~-~-(-~~1640531525)));
   // The low 32 bits go into v0 and the high 32 into v1, matching how Decrypt puts the value back
   // together.
   int v0=(int)value;
   int v1=(int)(value>>32);
   int sum=0;
   for(int round=0;round!=32;round++)
   {
    v0+=(v1<<4^v1>>5)+v1^sum+key[sum&3];
    sum+=delta;
    v1+=(v0<<4^v0>>5)+v0^sum+key[sum>>11&3];
   }
   for(int index=0;index!=4;index++)
   {
    key[index]=0;
   }
   low=v0;
   high=v1;
  }
 }
 
 private sealed class RuntimeSeedProvider
 {
 #pragma warning disable 649
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int ComputeRuntimeSeed()
  {
   return SeedMixer.Combine(AssemblyKeyProvider.GetToken(typeof(RuntimeSeedProvider)),SeedMixer.Fold(SeedMixer.Blend(AssemblyKeyProvider.GetToken(typeof(AssemblySeedProvider)),AssemblyKeyProvider.GetToken(typeof(ModuleSeedProvider))),SeedMixer.Fold(AssemblyKeyProvider.GetToken(typeof(CallerSeedProvider))^unchecked(-~-~~-(-~~1761677897)),AssemblySeedProvider.ComputeAssemblySeed())));
  }
 #pragma warning restore 649
 }
 
 private sealed class TypeSeedProvider
 {
 #pragma warning disable 649
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int ComputeTypeSeed()
  {
   return SeedMixer.Combine(AssemblyKeyProvider.GetToken(typeof(CallerSeedProvider)),AssemblyKeyProvider.GetToken(typeof(HandleSeedProvider))^SeedMixer.Blend(AssemblyKeyProvider.GetToken(typeof(TypeSeedProvider)),SeedMixer.Fold(AssemblyKeyProvider.GetToken(typeof(RuntimeSeedProvider)),HandleSeedProvider.ComputeHandleSeed())));
  }
 #pragma warning restore 649
 }
 
 /// <summary>
 /// SeedMixer's three mixers rely on C# precedence, where + and - bind tighter than ^. Combine is
 /// left^(right-c), Blend is (left-c1)^(right+c2), and Fold is left^((right-c)^(left-right)).
 /// </summary>
 private static class SeedMixer
 {
  internal static int Combine(int left,int right)
  {
   return left^right-~unchecked(-(-~~-(-~~-~-760523869)));
  }
  internal static int Blend(int left,int right)
  {
   return unchecked(left - -~-~~-(-~-~~-2054312427)^right+-~-~~-~-~-~-1615077566);
  }
  internal static int Fold(int left,int right)
  {
   return left^(right-unchecked(-~-~-~-~~-~1110384591)^left-right);
  }
 }
 
 private sealed class HandleSeedProvider
 {
 #pragma warning disable 649
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int ComputeHandleSeed()
  {
   return SeedMixer.Fold(AssemblyKeyProvider.GetToken(typeof(HandleSeedProvider)),SeedMixer.Combine(AssemblyKeyProvider.GetToken(typeof(ModuleSeedProvider)),SeedMixer.Blend(AssemblyKeyProvider.GetToken(typeof(TypeSeedProvider)),SeedMixer.Fold(AssemblyKeyProvider.GetToken(typeof(CallerSeedProvider)),SeedMixer.Combine(AssemblyKeyProvider.GetToken(typeof(AssemblySeedProvider)),AssemblyKeyProvider.GetToken(typeof(RuntimeSeedProvider)))))));
  }
 #pragma warning restore 649
 }
 
 private sealed class AssemblySeedProvider
 {
 #pragma warning disable 649
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int ComputeAssemblySeed()
  {
   return SeedMixer.Blend(SeedMixer.Blend(CallerSeedProvider.ComputeCallerSeed(),SeedMixer.Combine(AssemblyKeyProvider.GetToken(typeof(AssemblySeedProvider)),TypeSeedProvider.ComputeTypeSeed())),AssemblyKeyProvider.GetToken(typeof(RuntimeSeedProvider)));
  }
 #pragma warning restore 649
 }
 
 private sealed class CallerSeedProvider
 {
 #pragma warning disable 649
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static int ComputeCallerSeed()
  {
   return unchecked(SeedMixer.Fold(SeedMixer.Combine(TypeSeedProvider.ComputeTypeSeed()^-~~-(-~~-(-~~-527758446)),AssemblyKeyProvider.GetToken(typeof(HandleSeedProvider))),SeedMixer.Blend(AssemblyKeyProvider.GetToken(typeof(ModuleSeedProvider))^AssemblyKeyProvider.GetToken(typeof(RuntimeSeedProvider)),-~-~-~~-~-855109545)));
  }
 #pragma warning restore 649
 }
}

/// <summary>
/// This writer always indents its output. WriteEndElement is routed to WriteFullEndElement, so an
/// empty element is written as a start and end tag pair rather than a self-closing tag.
/// </summary>
internal sealed class IndentedXmlWriter: XmlTextWriter
{
public IndentedXmlWriter(Stream stream,Encoding encoding): base(stream,encoding)
{
this.Formatting=Formatting.Indented;
}
public IndentedXmlWriter(string fileName,Encoding encoding): base(fileName,encoding)
{
this.Formatting=Formatting.Indented;
}
public IndentedXmlWriter(TextWriter writer): base(writer)
{
this.Formatting=Formatting.Indented;
}
public override void WriteEndElement()
{
this.WriteFullEndElement();
}
}
/// <summary>
/// Apply transforms data in place and returns the same array. The key must hold at least three
/// bytes: key[1] is XORed into every byte, and key[0] and key[2] seed the generator.
/// </summary>
internal static class KeystreamCipher
{
 public static byte[] Apply(byte[] key,byte[] data)
 {
  byte keyByte=key[1];
  int length=data.Length;
  // The starting "previous" value depends on the data length. For example, length 5 with key[1]=1
  // gives (5+11)^(1+7) = 16^8 = 24.
  byte previous=(byte)(length+0xB^keyByte+7);
  uint state=(uint)(key[0]|(uint)key[2]<<8)+((uint)previous<<3);
  ushort stream=(ushort)0;
  for(int index=0;index<length;index++)
  {
   // Each generator step produces 16 bits. The low byte is used on even indexes and the high byte
   // on the following odd index.
   if((index&1)==0)
   {
    state=state*214013u+2531011u;
    stream=(ushort)(state>>16);
   }
   byte streamByte=(byte)stream;
   stream>>=8;
   byte current=data[index];
   // Because + binds tighter than ^, this is current ^ key[1] ^ (previous+3) ^ streamByte.
   data[index]=(byte)(current^keyByte^previous+3^streamByte);
   // previous takes the input byte just consumed, not the output, so each result byte depends on
   // the input byte before it.
   previous=current;
  }
  return data;
 }
}
internal static partial class StringResources
{
 private static StringResources.StringCache cache;
 
 private static StringResources.ResourceStreamReader reader;
 
 private static byte[] keyBytes;
 
 private static short keyLength;
 
 private static int state;
 
 private static byte[] publicKeyToken;
 
 private static int mask;
 
 private static int seed;
 
 private static StringResources.CallerKind callerFlags;
 
 [MethodImpl(MethodImplOptions.NoInlining)]
 static StringResources()
 {
  int baseKey=1601982816;
  int offsetKey=494059559-baseKey;
  
  cache=new StringResources.StringCache(-494256538^baseKey^offsetKey);
  System.Reflection.MethodBase callerMethod;
  System.Type callerType;
  System.Diagnostics.StackTrace stackTrace;
  System.Diagnostics.StackFrame frame;
  int nextSeed;
  
  int depth=1;
  // StackTrace(1) skips this constructor's own frame, so after depth drops to 0, GetFrame(0) is
  // the triggering caller.
  stackTrace=new System.Diagnostics.StackTrace(depth,false);
  depth--;
  frame=stackTrace.GetFrame(depth);
  nextSeed=~-~-(-~-~~-~(-1484138657+baseKey+offsetKey))^-~-~~-~-~-~(265264573^baseKey^offsetKey);
  callerMethod=frame==null?null:frame.GetMethod();
  if(frame!=null)
  {
   nextSeed^=~-(-~~-~-~(-1899240810-baseKey+offsetKey));
  }
  callerType=callerMethod==null?null:callerMethod.DeclaringType;
  if(callerType==typeof(System.RuntimeMethodHandle))
  {
   nextSeed^=(-494264178^baseKey)-offsetKey+depth;
   callerFlags|=CallerKind.RuntimeHandle;
  }
  else if(callerType==null)
  {
   nextSeed^=~-~-(-~~-(-~~(-1585098001-baseKey^offsetKey)));
   callerFlags=CallerKind.NoCaller|callerFlags;
  }
  else if(callerType.Assembly!=typeof(StringResources).Assembly)
  {
   nextSeed^=(-1235439408^baseKey)-offsetKey;
   callerFlags|=CallerKind.ForeignAssembly;
  }
  else
  {
   nextSeed^=-~-~-~~-~-~(-1585085259-baseKey+offsetKey)-depth;
   callerFlags=CallerKind.SameAssembly|callerFlags;
  }
  seed=nextSeed+seed;
 }
 
 /// <summary>
 /// Decompress expands an LZ-style stream. Before every eight items there is one flag byte, read
 /// from bit 1 up to bit 128. A clear bit copies one literal byte; a set bit reads two bytes giving
 /// a length of 3 to 66 (first byte &gt;&gt; 2, plus 3) and a distance of 0 to 1023 (the low 10
 /// bits of the big-endian pair).
 /// </summary>
 private static void Decompress(byte[] source,int offset,byte[] target)
 {
  int written=0;
  int flags=0;
  int bit=128;
  int length=target.Length;
  while(written<length)
  {
   // bit starts at 128, so the first shift reaches 256 and a flag byte is loaded before the first
   // item.
   if((bit=bit<<1)==256)
   {
    bit=1;
    flags=source[offset++];
   }
   if((flags&bit)!=0)
   {
    int count=(source[offset]>>2)+3;
    int distance=(source[offset]<<8|source[offset+1])&0x3FF;
    offset+=2;
    int from=written-distance;
    // A distance reaching before the start of the output ends decoding early, leaving the rest of
    // target as zeros.
    if(from<0)
    {
     return;
    }
    // Bytes are copied one at a time from the output itself, so overlapping runs repeat. For
    // example, after "a", distance 1 and length 3 produce "aaa". The copy also stops once target
    // is full.
    while((count=count-1)>=0&&written<length)
    {
     target[written++]=target[from++];
    }
   }
   else
   {
    target[written++]=source[offset++];
   }
  }
 }
 
 /// <summary>
 /// GetString returns the text for an id from an embedded resource, caching decoded strings in a
 /// table keyed by id. Every path runs under the cache lock, including the early returns, which
 /// still release it through the finally block.
 /// </summary>
 [MethodImpl(MethodImplOptions.NoInlining)]
 internal static string GetString(int id)
 {
  int salt;
  StackFrame frame;
  bool isNarrow;
  short keySize;
  bool skipCache;
  int keyIndex;
  byte[] key,data;
  string result;
  int position;
  MethodBase callerMethod;
  string text;
  bool isCompressed;
  Assembly sourceAssembly;
  AssemblyName assemblyName;
  short header;
  bool isSuspicious;
  int entryMask;
  StackTrace stackTrace;
  byte tokenByte;
  StringResources.StringCache cacheLock;
  int number;
  long assemblyKey;
  int depth;
  System.IO.Stream stream;
  Assembly executingAssembly;
  int index,length,flags;
  System.Text.StringBuilder builder;
  Type callerType;
  byte[] redirect;
  int check;
  byte[] decrypted;
  char[] chars;
  int baseKey=905819158;
  salt=baseKey+876282611;
  Monitor.Enter(cacheLock=cache);
  try
  {
   int charIndex,packed;
   // Each pass either returns a cached string, or reads one record at the position derived from
   // id. A redirect record replaces id and loops again, and any other record ends the loop.
   while(true)
   {
    text=cache.Get(id);
    if(text!=null)
    {
     return text;
    }
    if(reader==null)
    {
     executingAssembly=Assembly.GetExecutingAssembly();
     sourceAssembly=Assembly.GetCallingAssembly();
     state|=-1608656479-baseKey^salt;
     Assembly resourceAssembly=executingAssembly;
     builder=new StringBuilder();
     packed=(baseKey^-1077714151)-salt;
     builder.Append((char)packed).Append((char)(packed>>16));
     packed=2144580843+baseKey+salt;
     builder.Append((char)packed).Append((char)(packed>>16));
     packed=-2143925470-baseKey^salt;
     builder.Append((char)(packed>>16)).Append((char)packed);
     packed=baseKey+2143991014+salt;
     builder.Append((char)(packed>>16)).Append((char)packed);
     packed=-2143532257-baseKey^salt;
     builder.Append((char)(packed>>16)).Append((char)packed);
     packed=1607054565+baseKey+salt;
     builder.Append((char)packed);
     stream=resourceAssembly.GetManifestResourceStream(builder.ToString());
     // If the resource is missing, the caller gets the id's decimal digits as the text.
     if(stream==null)
     {
      return id.ToString();
     }
     depth=1;
     stackTrace=new StackTrace(depth,false);
     state^=-1607039899-baseKey-salt|depth;
     depth--;
     frame=stackTrace.GetFrame(depth);
     callerMethod=frame==null?null:frame.GetMethod();
     state^=depth+((-1606746783^baseKey)+salt);
     callerType=callerMethod==null?null:callerMethod.DeclaringType;
     if(frame==null)
     {
      state^=876501926+baseKey-salt;
     }
     isSuspicious=callerType==typeof(System.RuntimeMethodHandle);
     state^=(baseKey^-1606746751)+salt;
     if(!isSuspicious)
     {
      isSuspicious=callerType==null;
      if(isSuspicious)
      {
       state^=baseKey+876501894-salt;
      }
     }
     if(isSuspicious==!(stackTrace==null))
     {
      state^=32;
     }
     state^=-876276109-baseKey+salt|depth+1;
     reader=new StringResources.ResourceStreamReader(stream);
     header=(short)(reader.ReadInt16()^(short)(-~-~~-(-~~(baseKey+1607028591^salt))));
     if(header==0)
     {
      keyLength=(short)(reader.ReadInt16()^(short)(-~~-(-~-~~(-876259004-baseKey+salt))));
     }
     else
     {
      keyBytes=reader.ReadBytes(header);
     }
     sourceAssembly=executingAssembly;
     try
     {
      assemblyName=sourceAssembly.GetName();
     }
     catch
     {
      assemblyName=new AssemblyName(sourceAssembly.FullName);
     }
     publicKeyToken=assemblyName.GetPublicKeyToken();
     if(publicKeyToken!=null&&publicKeyToken.Length==0)
     {
      publicKeyToken=null;
     }
     // seed is mixed into the mask once, together with GetKey's result, and then cleared, so its
     // contribution is used only once.
     entryMask=seed;
     seed=0;
     assemblyKey=AssemblyKeyProvider.GetKey();
     entryMask^=(int)(uint)assemblyKey;
     entryMask^=524756234+baseKey^salt;
     entryMask^=-670250880-baseKey+salt;
     entryMask^=-~~-(-~~-~-~((-609064433^baseKey)-salt));
     state=state&(baseKey+801739877^salt)^-1607039581-baseKey-salt;
     mask=entryMask;
     if(((int)callerFlags & ~-(-~~-~-~(1607046350+baseKey|salt)))==0)
     {
      state=baseKey^1606789285^salt;
     }
    }
    else
    {
     entryMask=mask;
    }
    if(state==-1607002407-baseKey-salt)
    {
     text=new string(new char[]{(char)(baseKey^1606746951^salt),'0',(char)(-876282523-baseKey+salt)});
     return text;
    }
    // The record position depends on id, the mask and constants, so the same id maps to a
    // different offset if GetKey or seed differ.
    position=id^(-863256812+baseKey^salt)^entryMask;
    position^=-1129394686-baseKey-salt;
    reader.GetStream().Position=position;
    if(keyBytes!=null)
    {
     key=keyBytes;
    }
    else
    {
     // The key comes from one of three places: shared keyBytes read from the header, a per-record
     // length read here when keyLength is -1, or a fixed keyLength. A length of 0 leaves key null.
     if(keyLength==-1)
     {
      keySize=(short)(reader.ReadInt16()^(baseKey+1607042828^salt)^position);
     }
     else
     {
      keySize=keyLength;
     }
     if(keySize==0)
     {
      key=null;
     }
     else
     {
      key=reader.ReadBytes(keySize);
      for(keyIndex=0;keyIndex!=key.Length;keyIndex++)
      {
       // Each key byte is XORed with a mask byte, cycling through the mask's four bytes from the
       // lowest upward.
       key[keyIndex]^=(byte)(mask>>((keyIndex&3)<<3));
      }
     }
    }
    flags=reader.ReadInt32()^position^-~~-~-~-~-~(954174904-baseKey-salt)^entryMask;
    if(flags!=(1607046369+baseKey^salt))
    {
     break;
    }
    redirect=reader.ReadBytes(4);
    id=(baseKey^-462282630)-salt^entryMask;
    // The four redirect bytes are assembled in the order 1, 0, 3, 2 from most to least
    // significant, then XORed with the negated masked value, to give the next id to look up.
    id=(redirect[2]|redirect[3]<<16|redirect[0]<<8|redirect[1]<<24)^-id;
   }
   isNarrow=!((flags&-1614179103+baseKey+salt)==0);
   isCompressed=!((flags&(-540736737^baseKey)-salt)==0);
   skipCache=!((flags&2143917281+baseKey+salt)==0);
   flags&=-1681588980-baseKey^salt;
   decrypted=KeystreamCipher.Apply(key,reader.ReadBytes(flags));
   // The extra pass XORs each byte with a token byte rotated left by 3, cycling through the first
   // eight token bytes.
   if(!(publicKeyToken==null)!=!(state==(-1608358549^baseKey)+salt))
   {
    for(index=0;index<flags;index=1+index)
    {
     tokenByte=publicKeyToken[index&7];
     tokenByte=(byte)(tokenByte<<3|tokenByte>>5);
     decrypted[index]=(byte)(decrypted[index]^tokenByte);
    }
   }
   check=state-12;
   if(!isCompressed)
   {
    length=flags;
    data=decrypted;
   }
   else
   {
    // For compressed payloads, the first four bytes hold the output length with bytes 1, 0, 3, 2
    // running from most to least significant. Compressed data starts at offset 4.
    length=decrypted[2]|decrypted[0]<<16|decrypted[3]<<8|decrypted[1]<<24;
    data=new byte[length];
    Decompress(decrypted,4,data);
   }
   if(isNarrow&&check==-1605438567-baseKey-salt)
   {
    chars=new char[length];
    for(charIndex=0;charIndex<length;charIndex++)
    {
     // Each byte is widened to one char.
     chars[charIndex]=(char)data[charIndex];
    }
    text=new string(chars);
   }
   else
   {
    text=System.Text.Encoding.Unicode.GetString(data,0,data.Length);
   }
   // check is derived from state. When it misses the expected value, the decoded text is replaced
   // by a formatted number.
   check+=(baseKey+876282720^salt)+(check&3)<<5;
   if(check!=(1605172149^baseKey)-salt)
   {
    number=id+flags^-875346043-baseKey+salt^check&(1606747666^baseKey^salt);
    builder=new StringBuilder();
    packed=-876282523-baseKey+salt;
    builder.Append((char)(byte)packed);
    text=number.ToString(builder.ToString());
   }
   // Results are cached under the id reached after any redirects. A redirected id therefore still
   // reads its redirect record on each call, though it then hits the cache for the target.
   if(!skipCache)
   {
    text=string.Intern(text);
    cache.Add(id,text);
    // Once the cache holds this many entries, the stream and key material are dropped. A later
    // miss reopens the stream through the reader==null branch.
    if(cache.GetCount()==876283060+baseKey-salt)
    {
     reader.Close();
     reader=null;
     publicKeyToken=null;
     keyBytes=null;
    }
   }
   result=text;
  }
  finally
  {
   Monitor.Exit(cacheLock);
  }
  return result;
 }
 
 private sealed class ResourceStreamReader
 {
  private System.IO.Stream stream;
 
  private byte[] buffer;
 
  public ResourceStreamReader(System.IO.Stream stream)
  {
   this.stream=stream;
   this.buffer=new byte[4];
  }
  
  public System.IO.Stream GetStream()
  {
   return this.stream;
  }
  
  /// <summary>
  /// Both readers are little-endian and throw EndOfStreamException if fewer bytes than needed
  /// remain.
  /// </summary>
  public short ReadInt16()
  {
   this.FillBuffer(2);
   return (short)((int)this.buffer[0]|(int)this.buffer[1]<<8);
  }
  
  public int ReadInt32()
  {
   this.FillBuffer(4);
   return (int)this.buffer[0]|(int)this.buffer[1]<<8|(int)this.buffer[2]<<16|(int)this.buffer[3]<<24;
  }
  
  private void ThrowEndOfStream()
  {
   throw new System.IO.EndOfStreamException();
  }
  
  /// <summary>
  /// Stream.Read may return fewer bytes than asked for, so the loop keeps reading until count bytes
  /// fill the buffer. count must not exceed the 4-byte buffer.
  /// </summary>
  private void FillBuffer(int count)
  {
   int offset=0;
   int read=0;
   if(count==1)
   {
    read=stream.ReadByte();
    if(read==-1)
    {
     this.ThrowEndOfStream();
    }
    this.buffer[0]=(byte)read;
    return;
   }
   do
   {
    read=stream.Read(this.buffer,offset,count-offset);
    if(read==0)
    {
     this.ThrowEndOfStream();
    }
    offset+=read;
   }
   while(offset<count);
  }
  
  /// <summary>
  /// The field is cleared before closing, so a second Close does nothing.
  /// </summary>
  public void Close()
  {
   System.IO.Stream current=this.stream;
   this.stream=null;
   if(current!=null)
   {
    current.Close();
   }
   this.buffer=null;
  }
  
  /// <summary>
  /// Unlike the integer readers, this returns a shorter array at end of stream instead of throwing.
  /// For example, asking for 10 bytes with 6 left gives 6 bytes.
  /// </summary>
  public byte[] ReadBytes(int count)
  {
   if(count<0)
   {
    throw new System.ArgumentOutOfRangeException();
   }
   byte[] result=new byte[count];
   int total=0;
   do
   {
    // count holds the bytes still missing, so each read fills only the rest of the array.
    int read=stream.Read(result,total,count);
    if(read==0)
    {
     break;
    }
    total+=read;
    count-=read;
   }
   while(count>0);
   if(total!=result.Length)
   {
    byte[] trimmed=new byte[total];
    System.Buffer.BlockCopy(result,0,trimmed,0,total);
    result=trimmed;
   }
   return result;
  }
 }
 
 #pragma warning disable 649
 
 [System.Reflection.DefaultMember("Item")]
 internal sealed class StringCache
 {
  private StringResources.StringCache.Entry[] entries;
 
  private int count;
 
  public StringCache()
  {
   this.entries=new StringResources.StringCache.Entry[16];
  }
  public StringCache (int capacity)
  {
   // The size is the smallest power of two that is at least 16 and at least twice the capacity.
   // For example, capacity 20 gives 64. If the doubling overflows, the size falls back to 16.
   int size=16;
   capacity<<=1;
   for(;size<capacity&&size>0;size<<=1)
   {
   }
   if(size<0)
   {
    size=16;
   }
   this.entries=new StringResources.StringCache.Entry[size];
  }
  public int GetCount()
  {
   return this.count;
  }
  /// <summary>
  /// The table doubles and reinserts every entry; count is rebuilt along the way. If doubling would
  /// overflow, Grow returns and the table keeps its size.
  /// </summary>
  private void Grow()
  {
   StringResources.StringCache.Entry[] oldEntries=this.entries;
   int oldSize=oldEntries.Length;
   int newSize=oldSize*2;
   if(newSize<=0)
   {
    return;
   }
   StringResources.StringCache.Entry[] newEntries=new StringResources.StringCache.Entry[newSize];
   int newCount=0;
   for(int index=0;index<oldSize;index++)
   {
    string value=oldEntries[index].Value;
    if(value!=null)
    {
     int hash=oldEntries[index].Hash;
     int slot=hash&newSize-1;
     while(true)
     {
      if(newEntries[slot].Value==null)
      {
       newEntries[slot].Value=value;
       newEntries[slot].Hash=hash;
       newCount++;
       break;
      }
      slot++;
      if(slot>=newSize)
      {
       slot=0;
      }
     }
    }
   }
   this.entries=newEntries;
   this.count=newCount;
  }
  public string Get(int hash)
  {
   StringResources.StringCache.Entry[] current=this.entries;
   int size=current.Length;
   // Probing stops at a matching key or an empty slot. Keeping the table at most half full means
   // an empty slot is always reached.
   int slot=hash&size-1;
   string value=null;
   while(true)
   {
    if(current[slot].Hash==hash)
    {
     value=current[slot].Value;
     break;
    }
    if(current[slot].Value==null)
    {
     break;
    }
    slot++;
    if(slot>=size)
    {
     slot=0;
    }
   }
   return value;
  }
  public void Add(int hash,string value)
  {
   StringResources.StringCache.Entry[] current=this.entries;
   int size=current.Length;
   int limit=size>>1;
   int slot=hash&size-1;
   while(true)
   {
    int existing=current[slot].Hash;
    bool isEmpty=current[slot].Value==null;
    // An existing key has its value replaced without changing count. Only a new key increments
    // count, and it triggers Grow once count exceeds half the size.
    if(existing==hash||isEmpty)
    {
     current[slot].Value=value;
     if(isEmpty)
     {
      current[slot].Hash=hash;
      this.count++;
      if(this.count>limit)
      {
       this.Grow();
      }
     }
     return;
    }
    slot++;
    if(slot>=size)
    {
     slot=0;
    }
   }
  }
  internal struct Entry
  {
   public int Hash;
   public string Value;
  }
 }
 
 #pragma warning restore 649
}
namespace ixvoTra.Common
{
 public class AddinSettings
 {
  private static System.Reflection.Assembly settingsAssembly;
  private static System.Configuration.SettingsBase settings;
  public AddinSettings()
  {
  }
  /// <summary>
  /// Only the first call records an assembly; later calls keep that one.
  /// </summary>
  public static void Initialize()
  {
   if(settingsAssembly==null)
   {
    settingsAssembly=System.Reflection.Assembly.GetCallingAssembly();
   }
  }
  private static System.Reflection.Assembly GetSettingsAssembly()
  {
   if(settingsAssembly==null)
   {
    // If Initialize was never called, the entry assembly is used and remembered.
    settingsAssembly=System.Reflection.Assembly.GetEntryAssembly();
   }
   return settingsAssembly;
  }
  public static System.Configuration.SettingsBase Settings
  {
   get
   {
    if(settings==null)
    {
     // If Initialize was never called, this getter falls back to the assembly that called it.
     System.Reflection.Assembly assembly=settingsAssembly!=null?settingsAssembly:System.Reflection.Assembly.GetCallingAssembly();
     Type settingsType=assembly.GetType(assembly.GetName().Name+StringResources.GetString(1690489076));
     if(settingsType==null)
     {
      // If the exact name isn't found, every type is scanned and the last one whose full name has
      // the suffix wins.
      foreach(Type type in assembly.GetTypes())
      {
       if(type.FullName.EndsWith(StringResources.GetString(1690489076)))
       {
        settingsType=type;
       }
      }
     }
     if(settingsType==null)
     {
      // A failed lookup isn't cached, so the search runs again on the next access.
      return null;
     }
     // The settings instance is fetched by invoking a public static property through reflection. A
     // result that isn't a SettingsBase becomes null.
     settings=settingsType.InvokeMember(StringResources.GetString(1690489065),System.Reflection.BindingFlags.Static|BindingFlags.Public|BindingFlags.GetProperty,null,null,null) as System.Configuration.SettingsBase;
    }
    return settings;
   }
  }
  public static string FullVersion
  {
   get
   {
    return GetSettingsAssembly().GetName().Version.ToString(4);
   }
  }
  public static string Version2
  {
   get
   {
    return GetSettingsAssembly().GetName().Version.ToString(2);
   }
  }
  public static string Version3
  {
   get
   {
    return GetSettingsAssembly().GetName().Version.ToString(3);
   }
  }
  public static string Manufacturer
  {
   get
   {
    // Unlike ProductName, this reads the settings class of this assembly directly, without the
    // reflection lookup.
    return ixvoTra.Common.Properties.Settings.Default.Manufacturer;
   }
  }
  public static string ProductName
  {
   get
   {
    // This requires Settings to resolve and to define the property. A missing value falls back to
    // the property's default, and then to a fixed resource string.
    System.Configuration.SettingsBase currentSettings=AddinSettings.Settings;
    System.Configuration.SettingsProperty property=currentSettings.Properties[StringResources.GetString(1690488859)];
    System.Configuration.SettingsPropertyValue propertyValue=currentSettings.PropertyValues[StringResources.GetString(1690488859)];
    if(propertyValue==null)
    {
     if(property.DefaultValue==null)
     {
      return StringResources.GetString(1690488841);
     }
     else
     {
      return (string)property.DefaultValue;
     }
    }
    return (string)propertyValue.PropertyValue;
   }
  }
 }
#pragma warning disable 649
 public class Archivation
 {
  public Archivation()
  {
  }
  /// <summary>
  /// Each existing file is stored under its bare file name, with its own BeginUpdate and
  /// CommitUpdate. Missing files are logged and skipped. Any exception is handed to
  /// ProcessException.DoProcess.
  /// </summary>
  public static void ArchiveFiles(string sArchiveFileName,ClonableStringList cslFilesList)
  {
   try
   {
    Tracer.LogInfo(StringResources.GetString(1690490771)+sArchiveFileName+StringResources.GetString(1690490801));
    bool anyFileAdded=false;
    using(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile=ICSharpCode.SharpZipLib.Zip.ZipFile.Create(sArchiveFileName))
    {
     foreach(string fileName in cslFilesList)
     {
      if(System.IO.File.Exists(fileName))
      {
       Tracer.LogInfo(StringResources.GetString(1690490809)+fileName+StringResources.GetString(1690490839));
       anyFileAdded=true;
       zipFile.BeginUpdate();
       zipFile.Add(fileName,System.IO.Path.GetFileName(fileName));
       zipFile.CommitUpdate();
      }
      else
      {
       Tracer.LogInfo(StringResources.GetString(1690490809)+fileName+StringResources.GetString(1690490816));
      }
     }
    }
    // If no file was added, the empty archive just created is deleted.
    if(!anyFileAdded&&System.IO.File.Exists(sArchiveFileName))
    {
     System.IO.File.Delete(sArchiveFileName);
    }
    Tracer.LogInfo(StringResources.GetString(1690490863));
   }
   catch(System.Exception e)
   {
    ProcessException.DoProcess(e);
   }
  }
  /// <summary>
  /// This builds the same archive in memory and returns its bytes. If an exception is passed to
  /// ProcessException.DoProcess and control comes back, the method returns null.
  /// </summary>
  public static byte[] ArchiveFiles(ClonableStringList cslFilesList)
  {
   try
   {
    Tracer.LogInfo(StringResources.GetString(1690490638));
    System.IO.MemoryStream archiveStream=new System.IO.MemoryStream();
    using(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile=ICSharpCode.SharpZipLib.Zip.ZipFile.Create(archiveStream))
    {
     // Without this, disposing the zip would close the MemoryStream and the read below could not
     // run.
     zipFile.IsStreamOwner=false;
     foreach(string fileName in cslFilesList)
     {
      if(System.IO.File.Exists(fileName))
      {
       Tracer.LogInfo(StringResources.GetString(1690490809)+fileName+StringResources.GetString(1690490839));
       zipFile.BeginUpdate();
       zipFile.Add(fileName,System.IO.Path.GetFileName(fileName));
       zipFile.CommitUpdate();
      }
      else
      {
       Tracer.LogInfo(StringResources.GetString(1690490809)+fileName+StringResources.GetString(1690490816));
      }
     }
    }
    Tracer.LogInfo(StringResources.GetString(1690490863));
    byte[] archiveBytes=new byte[archiveStream.Length];
    archiveStream.Seek(0,System.IO.SeekOrigin.Begin);
    // The whole archive is read back in one call, which limits it to int.MaxValue bytes.
    archiveStream.Read(archiveBytes,0,(int)archiveStream.Length);
    return archiveBytes;
   }
   catch(System.Exception e)
   {
    ProcessException.DoProcess(e);
    return null;
   }
  }
 }
#pragma warning restore 649
}
