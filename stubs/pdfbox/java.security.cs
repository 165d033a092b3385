// Stand-in for java.security.MessageDigest of the Java runtime compiled for .NET: a thin wrapper
// over the .NET hash algorithms.
using System.Security.Cryptography;

namespace java.security
{
    public class MessageDigest
    {
        private HashAlgorithm hash;
        private readonly string algorithm;

        private MessageDigest(string algorithm)
        {
            this.algorithm = algorithm;
            hash = HashAlgorithm.Create(algorithm);
            if (hash == null)
            {
                throw new System.ArgumentException("NoSuchAlgorithmException: " + algorithm);
            }
        }

        public static MessageDigest getInstance(string algorithm)
        {
            return new MessageDigest(algorithm);
        }

        public void update(byte[] input)
        {
            hash.TransformBlock(input, 0, input.Length, null, 0);
        }

        /// <summary>Completes the hash and resets the digest, as Java does.</summary>
        public byte[] digest()
        {
            hash.TransformFinalBlock(new byte[0], 0, 0);
            byte[] result = hash.Hash;
            hash = HashAlgorithm.Create(algorithm);
            return result;
        }
    }
}
