/* Stand-in shim for serial modem-line ioctls on a pty (placeholder, filled in later). */
