/*
 * Resolves integer ids to strings stored encrypted in an embedded manifest resource, caching each
 * result in a StringTable. The static constructor runs before the first lookup, records which kind
 * of caller triggered it and adds a derived value to seedAccumulator. When ResolveString first
 * opens the resource it uses both, mixing seedAccumulator with Entropy.iw() into the key that
 * locates entries. A lock on the table serializes lookups; each entry is sought, decrypted by
 * StringCipher, optionally masked and decompressed, and then decoded.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

static class StringResources
{
    static StringTable stringTable;
    static ResourceReader reader;
    static byte[] sharedKey;
    static short sharedKeyLength;
    static int state;
    static byte[] publicKeyToken;
    static int seed;
    static int seedAccumulator;
    static CallerOrigin origin;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringResources()
    {
        // 353 is the count of cached strings at which ResolveString closes the reader; 353 doubled
        // is 706, so the table starts with 1024 slots and never grows before then.
        stringTable = new StringTable(353);
        int skipFrames = 1;
        // Skipping one frame leaves the nearest frame above this constructor as frame 0.
        StackTrace trace = new StackTrace(skipFrames, false);
        skipFrames--;
        StackFrame frame = trace.GetFrame(skipFrames);
        int check = -1755996167 ^ 314203620;
        MethodBase method = frame == null ? null : frame.GetMethod();
        if (frame != null)
        {
            check ^= 314179584;
        }
        Type caller = method == null ? null : method.DeclaringType;
        // Exactly one CallerOrigin flag is set: ReflectionInvoke when the frame's type is
        // RuntimeMethodHandle, NoCaller when there is no frame or method, ForeignAssembly for a
        // type from another assembly, and OwnAssembly otherwise.
        if (caller == typeof(RuntimeMethodHandle))
        {
            check ^= 807 + skipFrames;
            origin |= CallerOrigin.ReflectionInvoke;
        }
        else if (caller == null)
        {
            check ^= 37046;
            origin |= CallerOrigin.NoCaller;
        }
        else if (caller.Assembly != typeof(StringResources).Assembly)
        {
            check ^= 724202217;
            origin |= CallerOrigin.ForeignAssembly;
        }
        else
        {
            check ^= 24036 - skipFrames;
            origin |= CallerOrigin.OwnAssembly;
        }
        seedAccumulator += check;
    }

    static void Decompress(byte[] source, int offset, byte[] target)
    {
        int written = 0;
        int flags = 0;
        int mask = 0x80;
        int length = target.Length;
        while (written < length)
        {
            // mask starts at 0x80, so the first shift reaches 0x100 and loads a flag byte. Each
            // flag byte then governs the next eight items, lowest bit first: a set bit means a
            // back-reference and a clear bit means one literal byte.
            if ((mask <<= 1) == 0x100)
            {
                mask = 1;
                flags = source[offset++];
            }
            if ((flags & mask) != 0)
            {
                // A back-reference takes two bytes: the top six bits of the first byte give count
                // - 3, and the low ten bits of the pair give the distance. Example: 0x09 0x05
                // gives count (9 >> 2) + 3 = 5 and distance 0x0905 & 0x3FF = 261.
                int count = (source[offset] >> 2) + 3;
                int distance = ((source[offset] << 8) | source[offset + 1]) & 0x3FF;
                offset += 2;
                int from = written - distance;
                // A distance that reaches before the start ends decoding early, leaving the rest
                // of target zero.
                if (from < 0)
                {
                    return;
                }
                while (--count >= 0 && written < length)
                {
                    // Copying byte by byte lets a reference overlap its own output, so distance 1
                    // with count 5 repeats the last byte five times; the copy also stops at the
                    // end of target.
                    target[written++] = target[from++];
                }
            }
            else
            {
                target[written++] = source[offset++];
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string ResolveString(int id)
    {
        // The lock covers the cache, the shared stream position and the lazily set fields, so the
        // seek and the reads for one entry are not interleaved with another caller's.
        lock (stringTable)
        {
            int key;
            int flags;
            byte[] cipherKey;
            while (true)
            {
                // The loop repeats only when an entry redirects to another id, and each pass
                // checks the cache for the current id first.
                string cached = stringTable.Find(id);
                if (cached != null)
                {
                    return cached;
                }
                if (reader == null)
                {
                    Assembly executing = Assembly.GetExecutingAssembly();
                    Assembly calling = Assembly.GetCallingAssembly();
                    state |= 1610370;
                    Stream stream = executing.GetManifestResourceStream("\u2000\u2002\u2005\u2003\u2009\u2007\u2009\u2005\u2004\u2009\u2003");
                    int skipFrames = 1;
                    StackTrace trace = new StackTrace(skipFrames, false);
                    state ^= 6470 | skipFrames;
                    skipFrames--;
                    StackFrame frame = trace.GetFrame(skipFrames);
                    MethodBase method = frame == null ? null : frame.GetMethod();
                    state ^= skipFrames + 128;
                    Type caller = method == null ? null : method.DeclaringType;
                    if (frame == null)
                    {
                        state ^= 219315;
                    }
                    bool suspicious = caller == typeof(RuntimeMethodHandle);
                    state ^= 160;
                    if (!suspicious)
                    {
                        suspicious = caller == null;
                        if (suspicious)
                        {
                            state ^= 219283;
                        }
                    }
                    if (suspicious == (trace != null))
                    {
                        state ^= 32;
                    }
                    state ^= 6502 | (skipFrames + 1);
                    reader = new ResourceReader(stream);
                    // After the XOR, the first header value is either the length of a key shared
                    // by all entries or 0. For 0, a second value gives a fixed per-entry key
                    // length, where -1 means each entry stores its own length.
                    short keyLength = (short)(reader.ReadInt16() ^ -9821);
                    if (keyLength == 0)
                    {
                        sharedKeyLength = (short)(reader.ReadInt16() ^ 5220);
                    }
                    else
                    {
                        sharedKey = reader.ReadBytes(keyLength);
                    }
                    // The token always comes from this assembly, because calling is replaced by
                    // executing; an empty token is stored as null, the same as no token.
                    calling = executing;
                    AssemblyName assemblyName;
                    try
                    {
                        assemblyName = calling.GetName();
                    }
                    catch
                    {
                        assemblyName = new AssemblyName(calling.FullName);
                    }
                    publicKeyToken = assemblyName.GetPublicKeyToken();
                    if (publicKeyToken != null && publicKeyToken.Length == 0)
                    {
                        publicKeyToken = null;
                    }
                    // seedAccumulator is consumed and zeroed here. The key derived from it, also
                    // kept in seed, fixes every entry offset and unmasks the per-entry key bytes.
                    key = seedAccumulator;
                    seedAccumulator = 0;
                    long entropy = Entropy.iw();
                    key ^= (int)(uint)entropy;
                    key ^= 668909373;
                    seed = key;
                    state = (state & 268435314) ^ 6788;
                    // Unless the static constructor recorded OwnAssembly, state becomes 43962 and
                    // stays there, so the check below returns "X0X" for this call and every later
                    // one.
                    if ((origin & CallerOrigin.OwnAssembly) == 0)
                    {
                        state = 43962;
                    }
                }
                else
                {
                    key = seed;
                }
                if (state == 43962)
                {
                    return "X0X";
                }
                // Entries are found by seeking rather than scanning; the offset is the id XORed
                // with a constant and the key.
                int position = id ^ 480148453 ^ key;
                reader.GetBaseStream().Position = position;
                if (sharedKey != null)
                {
                    cipherKey = sharedKey;
                }
                else
                {
                    short cipherKeyLength;
                    if (sharedKeyLength == -1)
                    {
                        cipherKeyLength = (short)(reader.ReadInt16() ^ -16299 ^ position);
                    }
                    else
                    {
                        cipherKeyLength = sharedKeyLength;
                    }
                    if (cipherKeyLength == 0)
                    {
                        cipherKey = null;
                    }
                    else
                    {
                        cipherKey = reader.ReadBytes(cipherKeyLength);
                        // Per-entry key bytes are unmasked with the bytes of seed, low byte first,
                        // repeating every four positions.
                        for (int i = 0; i != cipherKey.Length; i++)
                        {
                            cipherKey[i] ^= (byte)(seed >> ((i & 3) << 3));
                        }
                    }
                }
                // After the XOR, the header word is either -2, which means the entry redirects to
                // another id, or a flag word that ends the loop.
                flags = reader.ReadInt32() ^ position ^ -1130847009 ^ key;
                if (flags != -2)
                {
                    break;
                }
                byte[] redirect = reader.ReadBytes(4);
                id = -1130847009 ^ key;
                // The four redirect bytes build the new id with bytes 1, 3, 0 and 2 running from
                // high to low, XORed with the negated value computed above.
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
            }

            // The top three bits are options and the low 29 bits are the stored byte count; for
            // example 0xC0000010 means ASCII, compressed, cached and 16 bytes.
            bool asciiOnly = (flags & int.MinValue) != 0;
            bool compressed = (flags & 1073741824) != 0;
            bool skipCache = (flags & 536870912) != 0;
            flags &= 536870911;
            byte[] data = StringCipher.DecryptBytes(cipherKey, reader.ReadBytes(flags));
            // When state is 1607814, the mask applies exactly when a public key token exists; each
            // byte is XORed with token byte i mod 8, rotated left by three bits.
            if ((publicKeyToken != null) != (state != 1607814))
            {
                for (int i = 0; i < flags; i++)
                {
                    byte tokenByte = publicKeyToken[i & 7];
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    data[i] = (byte)(data[i] ^ tokenByte);
                }
            }
            int check = state - 12;
            byte[] text;
            int textLength;
            if (!compressed)
            {
                text = data;
                textLength = flags;
            }
            else
            {
                // Compressed data begins with a four-byte length whose bytes rank 1, 0, 3, 2 from
                // high to low; for example 00 00 10 00 means 16 output bytes, decompressed from
                // offset 4.
                textLength = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                text = new byte[textLength];
                Decompress(data, 4, text);
            }
            string result;
            // The ASCII path maps each byte to one char; any other case decodes the bytes as
            // UTF-16 little-endian, two bytes per character.
            if (asciiOnly && check == 1607802)
            {
                char[] chars = new char[textLength];
                for (int i = 0; i < textLength; i++)
                {
                    chars[i] = (char)text[i];
                }
                result = new string(chars);
            }
            else
            {
                result = Encoding.Unicode.GetString(text, 0, text.Length);
            }
            // With state 1607814, check is 1607802, 1607802 & 3 is 2, and (127 + 2) << 5 = 4128
            // brings it to 1611930, so the decoded text is kept; any other state replaces it with
            // a hex string built from id and flags.
            check += (127 + (check & 3)) << 5;
            if (check != 1611930)
            {
                result = (((id + flags) ^ 936568) ^ (check & 1293)).ToString("X");
            }
            // Entries flagged to skip the cache are decoded again on every call. Cached strings
            // are interned, and storing the 353rd releases the reader, the token and the shared
            // key.
            if (!skipCache)
            {
                result = string.Intern(result);
                stringTable.Insert(id, result);
                if (stringTable.GetCount() == 353)
                {
                    reader.Close();
                    reader = null;
                    publicKeyToken = null;
                    sharedKey = null;
                }
            }
            return result;
        }
    }

    [Flags]
    enum CallerOrigin
    {
        None = 0,
        NoCaller = 1,
        ForeignAssembly = 2,
        ReflectionInvoke = 4,
        OwnAssembly = 16
    }

    /// <summary>
    /// Reads little-endian integers and byte runs from the resource stream. ReadInt16 and ReadInt32
    /// throw EndOfStreamException on a short stream, while ReadBytes returns whatever it could
    /// read.
    /// </summary>
    sealed class ResourceReader
    {
        Stream stream;
        byte[] buffer;

        public ResourceReader(Stream input)
        {
            stream = input;
            buffer = new byte[4];
        }

        public Stream GetBaseStream()
        {
            return stream;
        }

        public short ReadInt16()
        {
            Fill(2);
            return (short)(buffer[0] | (buffer[1] << 8));
        }

        public int ReadInt32()
        {
            Fill(4);
            return buffer[0] | (buffer[1] << 8) | (buffer[2] << 16) | (buffer[3] << 24);
        }

        void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        void Fill(int count)
        {
            int offset = 0;
            int read = 0;
            if (count == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte)read;
                return;
            }
            do
            {
                // Stream.Read may return fewer bytes than asked for, so the loop runs until count
                // bytes have arrived; a return of 0 means the stream has ended.
                read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                {
                    ThrowEndOfStream();
                }
                offset += read;
            }
            while (offset < count);
        }

        public void Close()
        {
            Stream input = stream;
            stream = null;
            if (input != null)
            {
                input.Close();
            }
            buffer = null;
        }

        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            byte[] result = new byte[count];
            int offset = 0;
            do
            {
                int read = stream.Read(result, offset, count);
                if (read == 0)
                {
                    break;
                }
                offset += read;
                count -= read;
            }
            while (count > 0);
            // A stream that ends early yields a shorter array instead of an exception.
            if (offset != result.Length)
            {
                byte[] trimmed = new byte[offset];
                Buffer.BlockCopy(result, 0, trimmed, 0, offset);
                result = trimmed;
            }
            return result;
        }
    }

    [DefaultMember("Item")]
    internal sealed class StringTable
    {
        Entry[] entries;
        int count;

        public StringTable()
        {
            entries = new Entry[16];
        }

        /// <summary>
        /// The capacity is doubled and rounded up to a power of two so that keys can be masked with
        /// size - 1. The size &gt; 0 test stops the doubling on overflow and falls back to 16.
        /// </summary>
        public StringTable(int capacity)
        {
            int size = 16;
            capacity <<= 1;
            while (size < capacity && size > 0)
            {
                size <<= 1;
            }
            if (size < 0)
            {
                size = 16;
            }
            entries = new Entry[size];
        }

        public int GetCount()
        {
            return count;
        }

        void Grow()
        {
            Entry[] oldEntries = entries;
            int oldSize = oldEntries.Length;
            // Doubling keeps the size a power of two, and every entry is re-placed under the new
            // mask; an overflowing size leaves the table unchanged.
            int newSize = oldSize * 2;
            if (newSize <= 0)
            {
                return;
            }
            Entry[] newEntries = new Entry[newSize];
            int newCount = 0;
            for (int i = 0; i < oldSize; i++)
            {
                string value = oldEntries[i].Value;
                if (value != null)
                {
                    int key = oldEntries[i].Key;
                    int slot = key & (newSize - 1);
                    while (true)
                    {
                        if (newEntries[slot].Value == null)
                        {
                            newEntries[slot].Value = value;
                            newEntries[slot].Key = key;
                            newCount++;
                            break;
                        }
                        slot++;
                        if (slot >= newSize)
                        {
                            slot = 0;
                        }
                    }
                }
            }
            entries = newEntries;
            count = newCount;
        }

        public string Find(int key)
        {
            Entry[] table = entries;
            int size = table.Length;
            // Linear probing starts at key & (size - 1), wraps at the end, and stops at the
            // matching key or at the first empty slot, which gives null.
            int slot = key & (size - 1);
            string result = null;
            while (true)
            {
                if (table[slot].Key == key)
                {
                    result = table[slot].Value;
                    break;
                }
                if (table[slot].Value == null)
                {
                    break;
                }
                slot++;
                if (slot >= size)
                {
                    slot = 0;
                }
            }
            return result;
        }

        public void Insert(int key, string value)
        {
            Entry[] table = entries;
            int size = table.Length;
            int limit = size >> 1;
            int slot = key & (size - 1);
            while (true)
            {
                int existingKey = table[slot].Key;
                bool empty = table[slot].Value == null;
                // An existing key has its value replaced and count stays the same. A new key takes
                // the first empty slot and calls Grow once more than half the slots are used, so
                // probe chains still end at an empty slot.
                if (existingKey == key || empty)
                {
                    table[slot].Value = value;
                    if (empty)
                    {
                        table[slot].Key = key;
                        count++;
                        if (count > limit)
                        {
                            Grow();
                        }
                    }
                    return;
                }
                slot++;
                if (slot >= size)
                {
                    slot = 0;
                }
            }
        }

        internal struct Entry
        {
            public int Key;
            /// <summary>
            /// A null Value marks a free slot; Key alone cannot, since 0 is a valid id.
            /// </summary>
            public string Value;
        }
    }
}
