/* Stand-in for the five Windows kernel32 INI functions (placeholder, filled in later). */
