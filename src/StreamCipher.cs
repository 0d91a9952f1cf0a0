using System;

/// <summary>
/// Traditional ZIP encryption. The three 32-bit keys start at the format's fixed values, and every
/// byte processed advances them.
/// </summary>
internal sealed class StreamCipher {

    private uint[] keys = new uint[]{0x12345678, 0x23456789, 0x34567890};
    private Crc32 crc = new Crc32();
    private StreamCipher() {}
    
    public static StreamCipher Create(string password) {
        var cipher = new StreamCipher();
        if(password == null) throw new CipherException(StringTable.Get(1483985175));
        cipher.SeedFromText(password);
        return cipher;
    }
    
    /// <summary>
    /// Reads and decrypts the 12-byte encryption header. This advances the keys to where the entry
    /// data starts, so it must run before any data is decrypted.
    /// </summary>
    public static StreamCipher CreateFromStream(string password, ZipEntry frame) {
        var stream = frame.DataStream;
        frame.Header = new byte[12];
        byte[] header = frame.Header;
        var cipher = new StreamCipher();
        
        if(password == null) throw new CipherException(StringTable.Get(1483985175));
        cipher.SeedFromText(password);
        ZipEntry.ReadFully(stream, header);
        byte[] plain = cipher.Decrypt(header, header.Length);
        // The last header byte must match the CRC's high byte, or the modified time's high byte
        // when flag bit 3 is set. Otherwise the password is rejected.
        if(plain[11] != (byte)((frame.Crc >> 24) & 0xff)) {
            if((frame.Flags & 8) != 8) throw new CipherException(StringTable.Get(1483985649));
            if(plain[11] != (byte)((frame.ModifiedTime >> 8) & 0xff)) throw new CipherException(StringTable.Get(1483985649));
        }
        return cipher;
    }
    
    private byte NextKeyByte() {
        ushort value = (ushort)((keys[2] & 0xffff) | 2);
        // Only bits 8 to 15 of the product are kept, so int overflow does not change the result.
        // E.g. 0x7892 * 0x7893 = 952,740,822, which gives the byte 171.
        return (byte)((value * (value ^ 1)) >> 8);
    }
    
    public byte[] Decrypt(byte[] data, int count) {
        if(data == null) throw new System.ArgumentNullException(StringTable.Get(1483985631));
        // Only the first count bytes are processed. Keys advance per byte, so calls must follow
        // the stream order.
        if(count > data.Length) throw new System.ArgumentOutOfRangeException(StringTable.Get(1483873763), StringTable.Get(1483985580));
        var result = new byte[count];
        for(int n = 0; n < count; n++) {
            byte plain = (byte)(data[n] ^ NextKeyByte());
            UpdateKeys(plain);
            result[n] = plain;
        }
        return result;
    }
    
    public byte[] Encrypt(byte[] data, int count) {
        if(data == null) throw new System.ArgumentNullException(StringTable.Get(1483985441));
        if(count > data.Length) throw new System.ArgumentOutOfRangeException(StringTable.Get(1483873763), StringTable.Get(1483985457));
        var result = new byte[count];
        for(int n = 0; n < count; n++) {
            byte plain = data[n];
            result[n] = (byte)(data[n] ^ NextKeyByte());
            // The keys advance on the plaintext byte, matching Decrypt, so both sides stay in
            // step.
            UpdateKeys(plain);
        }
        return result;
    }
    
    public void SeedFromText(string text) {
        byte[] bytes = TextEncoding.GetBytes(text);
        for(int j = 0; j < text.Length; j++) UpdateKeys(bytes[j]);
    }
    
    private void UpdateKeys(byte value) {
        keys[0] = (uint)crc.Update((int)keys[0], value);
        keys[1] += (byte)keys[0];
        // The uint arithmetic wraps modulo 2^32. Only the low byte of keys[0] feeds into keys[1].
        keys[1] = keys[1] * 0x8088405 + 1;
        keys[2] = (uint)crc.Update((int)keys[2], (byte)(keys[1] >> 24));
    }
}
